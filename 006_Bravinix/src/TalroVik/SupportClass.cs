/*
 * Static helpers for the interpreter. The Pop overloads treat a List<Value> or an ArrayList as a
 * stack whose top is the last element. The class also converts between sbyte, byte and
 * boxed-object arrays, resizes an ArrayList to an exact length, converts between degrees and
 * radians, and shares one Random instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Text;

namespace Bravinix.TalroVik
{

    public class SupportClass
    {
        public static System.Random Random = new System.Random();

        public class StackSupport
        {
            public static Value Pop(System.Collections.Generic.List<Value> stack)
            {
                // The top is the last element; an empty list makes the index -1, and the indexer
                // throws ArgumentOutOfRangeException.
                Value result = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
                return result;
            }

            public static System.Object Pop(System.Collections.ArrayList stack)
            {
                System.Object result = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
                return result;
            }
        }

        public static byte[] ToByteArray(sbyte[] sbyteArray)
        {
            // A null input gives null. Each value is cast bit for bit, so -1 becomes 255.
            byte[] byteArray = null;
            if (sbyteArray != null)
            {
                byteArray = new byte[sbyteArray.Length];
                for (int index = 0; index < sbyteArray.Length; index++)
                    byteArray[index] = (byte)sbyteArray[index];
            }
            return byteArray;
        }

        public static byte[] ToByteArray(System.String sourceString)
        {
            return System.Text.Encoding.UTF8.GetBytes(sourceString);
        }

        public static byte[] ToByteArray(System.Object[] tempObjectArray)
        {
            byte[] byteArray = null;
            if (tempObjectArray != null)
            {
                byteArray = new byte[tempObjectArray.Length];
                // Each element must be a boxed byte; unboxing any other type, such as a boxed int,
                // throws InvalidCastException.
                for (int index = 0; index < tempObjectArray.Length; index++)
                    byteArray[index] = (byte)tempObjectArray[index];
            }
            return byteArray;
        }

        public static sbyte[] ToSByteArray(byte[] byteArray)
        {
            sbyte[] sbyteArray = null;
            if (byteArray != null)
            {
                sbyteArray = new sbyte[byteArray.Length];
                // Values above 127 wrap, so 200 becomes -56.
                for (int index = 0; index < byteArray.Length; index++)
                    sbyteArray[index] = (sbyte)byteArray[index];
            }
            return sbyteArray;
        }

        public static void SetCapacity(System.Collections.ArrayList vector, int newCapacity)
        {
            // Growing pads with null entries, so Count 2 to 5 adds three nulls. Shrinking drops
            // entries from the end.
            if (newCapacity > vector.Count)
                vector.AddRange(new System.Array[newCapacity - vector.Count]);
            else if (newCapacity < vector.Count)
                vector.RemoveRange(newCapacity, vector.Count - newCapacity);

            vector.Capacity = newCapacity;
        }


        public static double DegreesToRadians(double angleInDegrees)
        {
            // Example: 180 degrees gives pi.
            double PIOVER180 = (System.Math.PI / 180);

            return angleInDegrees * PIOVER180;
        }


        public static double RadiansToDegrees(double angleInRadians)
        {
            double PI180OVER = (180 / System.Math.PI);

            return angleInRadians * PI180OVER;
        }
    }
}
