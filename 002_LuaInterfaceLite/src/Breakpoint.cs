/*
 * Pairs a file name with a line number, read and written through get/set methods. Enabled is an
 * auto-property that the constructor never sets, so every new breakpoint starts disabled.
 */
using System;

namespace LuaInterfaceLite {
    public class Breakpoint {
        public bool Enabled { get; set; }

        private string fileName;

        private int lineNumber;

        public Breakpoint(string fileName, int lineNumber) {
            this.fileName = fileName;
            this.lineNumber = lineNumber;
        }

        public string getFileName() {
            return fileName;
        }

        public void setFileName(String fileName) {
            this.fileName = fileName;
        }

        public int getLineNumber() {
            return lineNumber;
        }

        public void setLineNumber(int lineNumber) {
            this.lineNumber = lineNumber;
        }
    }
}
