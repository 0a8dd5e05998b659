using System;

namespace LuaInterfaceLite {
    /// <summary>
    /// A script error, or a value a script passes that the called method can't take.
    /// </summary>
    public class LuaException : Exception {
        public LuaException(string message) : base(message) {
        }
    }

    /// <summary>
    /// Thrown by the objects scripts use when a script asks for something they don't have.
    /// </summary>
    public class LuaBridgeException : LuaException {
        public LuaBridgeException(string message) : base(message) {
        }
    }
}
