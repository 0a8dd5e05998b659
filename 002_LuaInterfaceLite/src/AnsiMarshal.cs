/*
 * Turns native zero-terminated byte strings and managed strings into ASCII-only text. Each byte is
 * decoded on its own, and decoding stops at the first zero byte.
 */
using System;
using System.Text;

namespace LuaInterfaceLite {
    public static class AnsiMarshal {
        /// <summary>
        /// Returns null for a zero pointer. Otherwise it walks bytes up to the terminator, and any
        /// byte above 127 decodes as '?'.
        /// </summary>
        public static unsafe string StringFromIntPtr(IntPtr ptr) {
            byte* cursor = (byte*)ptr.ToPointer();
            StringBuilder result = new StringBuilder();
            if(ptr == IntPtr.Zero)
                return null;
            for(; *cursor != 0; cursor++) {
                char ch = Encoding.ASCII.GetChars(new byte[] { *cursor }, 0, 1)[0];
                result.Append(ch);
            }
            return result.ToString();
        }


        public static string AnsiFromUnicode(byte[] ansiBytes) {
            StringBuilder result = new StringBuilder();
            byte tempByte;
            char tempChar;

            // A null array throws here. A zero byte ends the text early, so { 65, 0, 66 } gives
            // "A".
            foreach(byte chUtf8 in ansiBytes) {
                tempByte = chUtf8;
                if(tempByte == 0) {
                    break;
                }
                tempChar = Encoding.ASCII.GetChars(new byte[] { tempByte }, 0, 1)[0];
                result.Append(tempChar);
            }
            return result.ToString();
        }



        public static string AnsiFromUnicode(string uniString) {
            string result = string.Empty;

            byte[] arrText = Encoding.ASCII.GetBytes(uniString);

            // Encodes the text as ASCII bytes and decodes them back, so characters above 127
            // come out as '?'.
            result = Encoding.ASCII.GetString(arrText, 0, arrText.Length);

            return result;
        }
    }
}
