// Shared by the stand-ins in this folder: the calls that give false on failure instead of throwing.
using System;

namespace StandIns {
    internal static class StandIn {
        public static bool Try(Action action) {
            try {
                action();
                return true;
            }
            catch (Exception) {
                return false;
            }
        }
    }
}
