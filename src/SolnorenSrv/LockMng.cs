/*
 * Base class for license serial sources. GetLockDevID always starts with the hardware key, which
 * itself falls back to the soft lock.
 */
using System;
using System.Management;

namespace TstJWS.SolnorenSrv
{
    abstract class LockMng
    {
        public abstract String GetSerial();

        public static String GetLockDevID() {
            return new HardLockMng().GetSerial();
        }
    }
}
