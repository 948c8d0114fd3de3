#!/usr/bin/env python3
"""Stand-in for the subscription portal (billing and sign-in service) the program talks to:
account/code requests, the login that answers the subscription state, and the update download.
A plain test double, state in memory only; every event is logged on stdout.

Program endpoints (POST, application/x-www-form-urlencoded):
  /php-lib/moadian-pass-request.php   userInfo={"userId","pname","lockDevId","pemail"}, passCall
      -> {"dbStatus":"INSERTED"} (new mobile) | {"dbStatus":"UPDATED"} (known) | {"dbStatus":"ERROR"}
      Makes a fresh 5-digit code for the mobile and logs "code <mobile> <code>" (in place of the SMS).
  /php-lib/moadian-login-request.php  inputParam={"userId","l","lockDevId"}, pass4call
      -> SubsInfo JSON; "l" may be the last code or the account password (info.pass).
GET /updates/<name>.zip   the update package named in lastVerFile.

Test-only endpoints (not part of the real service):
  GET  /test/ping                     -> "pong"
  GET  /test/code?mobile=M            -> last code for M as plain text (404 if none)
  POST /test/set-paid  mobile=M [expiration=14051230] [hasSubs=YES|NO]
                                      -> account's subscription state (404 if unknown mobile)
"""
import argparse
import io
import json
import os
import secrets
import sys
import threading
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

PASS_REQ = "/php-lib/moadian-pass-request.php"
LOGIN_REQ = "/php-lib/moadian-login-request.php"
DEFAULT_EXPIRATION = "14051230"

accounts = {}           # mobile -> dict(pname, pemail, lockDevId, code, pass, hasSubs, expiration)
lock = threading.Lock()
config = {}             # port, lastVer, updateName, updateZip


def log(*parts):
    print(*parts, flush=True)


def login_error():
    return {"status": "ERROR", "hasSubs": "NO", "lastVer": 0, "lastVerFile": "", "info": None}


def parse_json_field(form, name):
    try:
        value = json.loads(form.get(name, [""])[0])
        return value if isinstance(value, dict) else None
    except ValueError:
        return None


def pass_request(form):
    info = parse_json_field(form, "userInfo")
    if info is None or "passCall" not in form or not str(info.get("userId", "")).strip():
        return {"dbStatus": "ERROR"}
    mobile = str(info["userId"]).strip()
    code = str(10000 + secrets.randbelow(90000))
    with lock:
        acc = accounts.get(mobile)
        status = "UPDATED" if acc else "INSERTED"
        if acc is None:
            acc = accounts[mobile] = {"pass": "p" + secrets.token_hex(8), "hasSubs": "NO", "expiration": ""}
        acc.update(pname=str(info.get("pname", "")), pemail=str(info.get("pemail", "")),
                   lockDevId=str(info.get("lockDevId", "")), code=code)
    log("code", mobile, code)
    return {"dbStatus": status}


def login_request(form):
    param = parse_json_field(form, "inputParam")
    if param is None or "pass4call" not in form:
        return login_error()
    mobile = str(param.get("userId", "")).strip()
    given = str(param.get("l", ""))
    with lock:
        acc = accounts.get(mobile)
        ok = (acc is not None and given != "" and given in (acc["code"], acc["pass"])
              and str(param.get("lockDevId", "")) == acc["lockDevId"])
        if not ok:
            log("login-failed", mobile)
            return login_error()
        log("login", mobile, acc["hasSubs"])
        return {
            "status": "SUCCESS",
            "hasSubs": acc["hasSubs"],
            "lastVer": config["lastVer"],
            "lastVerFile": "http://127.0.0.1:%d/updates/%s.zip" % (config["port"], config["updateName"]),
            "info": {
                "pcid": acc["lockDevId"], "pname": acc["pname"], "pmob": mobile, "pass": acc["pass"],
                "expiration": acc["expiration"], "priceIx": "1", "pemail": acc["pemail"],
            },
        }


def set_paid(form):
    mobile = form.get("mobile", [""])[0].strip()
    has_subs = form.get("hasSubs", ["YES"])[0]
    with lock:
        acc = accounts.get(mobile)
        if acc is None:
            return 404, {"ok": False, "error": "unknown mobile"}
        acc["hasSubs"] = "NO" if has_subs == "NO" else "YES"
        acc["expiration"] = form.get("expiration", [DEFAULT_EXPIRATION])[0]
        log("set-paid", mobile, acc["hasSubs"], acc["expiration"])
        return 200, {"ok": True, "mobile": mobile, "hasSubs": acc["hasSubs"], "expiration": acc["expiration"]}


class Handler(BaseHTTPRequestHandler):
    def log_message(self, fmt, *args):
        log("http", self.command, self.path, *args[1:2])

    def reply(self, code, body, ctype="application/json"):
        if isinstance(body, (dict, list)):
            body = json.dumps(body, separators=(",", ":"))
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        mobile = query.get("mobile", [""])[0].strip()
        if url.path == "/updates/%s.zip" % config["updateName"]:
            return self.reply(200, config["updateZip"], "application/zip")
        if url.path == "/test/ping":
            return self.reply(200, "pong", "text/plain")
        with lock:
            acc = dict(accounts[mobile]) if mobile in accounts else None
        if url.path == "/test/code" and acc:
            return self.reply(200, acc["code"], "text/plain")
        self.reply(404, "not found", "text/plain")

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        form = parse_qs(self.rfile.read(length).decode("utf-8", "replace"), keep_blank_values=True)
        path = urlsplit(self.path).path
        if path == PASS_REQ:
            return self.reply(200, pass_request(form))
        if path == LOGIN_REQ:
            return self.reply(200, login_request(form))
        if path == "/test/set-paid":
            return self.reply(*set_paid(form))
        self.reply(404, "not found", "text/plain")


def build_zip(version, name):
    buf = io.BytesIO()
    with zipfile.ZipFile(buf, "w", zipfile.ZIP_DEFLATED) as z:
        z.writestr("readme.txt", "Stand-in update package %s, version %s, served by the test portal.\n"
                   % (name, version))
    return buf.getvalue()


def main():
    ap = argparse.ArgumentParser(description="Stand-in subscription portal")
    ap.add_argument("--port", type=int, default=int(os.environ.get("PORTAL_PORT", "8765")))
    ap.add_argument("--last-ver", type=float, default=float(os.environ.get("PORTAL_LAST_VER", "9.23")))
    args = ap.parse_args()
    config.update(port=args.port, lastVer=args.last_ver, updateName="TstJWS-%s" % args.last_ver)
    config["updateZip"] = build_zip(args.last_ver, config["updateName"])
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    log("portal listening on 127.0.0.1:%d lastVer=%s update=/updates/%s.zip"
        % (args.port, args.last_ver, config["updateName"]))
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    sys.exit(main())
