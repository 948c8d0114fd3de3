#!/bin/bash
# Stand-in for the Iranian tax service ("Moadian" API): makes the taxpayer's test key and certificate.
# Usage: make-keys.sh RUN_DIR -> RUN_DIR/keys/private.pem (RSA 2048, PKCS#8) and RUN_DIR/keys/certificate.crt
# (self-signed, PEM), each made only if missing.
set -euo pipefail
run_dir=${1:?usage: make-keys.sh RUN_DIR}
keys=$run_dir/keys
mkdir -p "$keys"
if [ ! -s "$keys/private.pem" ]; then
    openssl genpkey -algorithm RSA -pkeyopt rsa_keygen_bits:2048 -out "$keys/private.pem" 2>/dev/null
    rm -f "$keys/certificate.crt"
fi
if [ ! -s "$keys/certificate.crt" ]; then
    openssl req -new -x509 -key "$keys/private.pem" -out "$keys/certificate.crt" -days 3650 \
        -subj "/CN=TstJWS test taxpayer" 2>/dev/null
fi
echo "$keys/private.pem"
echo "$keys/certificate.crt"
