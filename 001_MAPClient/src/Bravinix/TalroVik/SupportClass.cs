using System;
using System.Collections;
using System.Collections.Generic;


namespace Bravinix.TalroVik
{

	/// <summary>
	/// Contains conversion support elements such as classes, interfaces and static methods.
	/// </summary>
	public class SupportClass
	{
		/// <summary>
		/// This Random object is used throughout .NET for when java functioanailty.
		/// It needs to be put here so that there is only one declared instance of random in our
		/// program.
		/// </summary>
		public static System.Random Random = new System.Random();

		/*******************************/
		/// <summary>
		/// Converts an array of sbytes to an array of bytes
		/// </summary>
		/// <param name="sByteArray">The array of sbytes to be converted</param>
		/// <returns>The new array of bytes</returns>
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


		/// <summary>
		/// Converts a string to an array of bytes
		/// </summary>
		/// <param name="sourceString">The string to be converted</param>
		/// <returns>The new array of bytes</returns>
		public static byte[] ToByteArray(string sourceString)
		{
			return System.Text.Encoding.UTF8.GetBytes(sourceString);
		}


		/// <summary>
		/// Converts a array object to an array of bytes
		/// </summary>
		/// <param name="tempObjectArray">The array to convert</param>
		/// <returns>The new array of bytes</returns>
		public static byte[] ToByteArray(System.Object[] tempObjectArray)
		{
			byte[] byteArray = null;
			if (tempObjectArray != null)
			{
				byteArray = new byte[tempObjectArray.Length];
				for (int index = 0; index < tempObjectArray.Length; index++)
					byteArray[index] = (byte)tempObjectArray[index];
			}
			return byteArray;
		}
		/*******************************/
		/// <summary>
		/// Converts an array of bytes to an array of sbytes
		/// </summary>
		/// <param name="byteArray">The array of bytes to convert</param>
		/// <returns>The new array of sbytes</returns>
		public static sbyte[] ToSByteArray(byte[] byteArray)
		{
			sbyte[] sbyteArray = null;
			if (byteArray != null)
			{
				sbyteArray = new sbyte[byteArray.Length];
				for (int index = 0; index < byteArray.Length; index++)
					sbyteArray[index] = (sbyte)byteArray[index];
			}
			return sbyteArray;
		}

		/// <summary>
		/// Sets the length of the Vector (ArrayList) to the specified value
		/// </summary>
		/// <param name="vector">ArrayList to process</param>
		/// <param name="newCapacity">The new capacity value</param>
		public static void SetCapacity(ArrayList vector, int newCapacity)
		{
			// Grows the list with null entries or cuts it down to newCapacity. Capacity is set
			// last, so it is never below Count. A negative value throws.
			if (newCapacity > vector.Count)
				vector.AddRange(new System.Object[newCapacity - vector.Count]);
			else if (newCapacity < vector.Count)
				vector.RemoveRange(newCapacity, vector.Count - newCapacity);

			vector.Capacity = newCapacity;
		}

		#region Auxiliary classes

		/// <summary>
		/// included for support of Stack class
		/// </summary>
		public class StackSupport
		{
			public static object Pop(ArrayList stack)
			{
				// The last element is the top of the stack. An empty list throws
				// ArgumentOutOfRangeException.
				object result = stack[stack.Count-1];
				stack.RemoveAt(stack.Count-1);
				return result;
			}

            public static Value Pop(List<Value> stack)
            {
                Value result = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
                return result;
            }

        }

        #endregion

        public static double DegreesToRadians(double angleInDegrees)
        {
            // For example, 180 degrees gives pi radians.
            double radians_per_degree = Math.PI / 180;
            return (angleInDegrees * radians_per_degree);
        }

        /// <summary>
        /// Convert Radians to Degrees.
        /// </summary>
        /// <param name="angleInRadians">A double value by radians.</param>
        public static double RadiansToDegrees(double angleInRadians)
        {
            double degrees_per_radian = 180 / Math.PI;
            return (angleInRadians * degrees_per_radian);
        }
	}
}
