/*
 * Static helpers that treat null or zero-length strings and string arrays as empty.
 */
using System;

namespace Bravinix.ProjectObjectModel {
	public abstract class mapObject {
		public static bool IsEmpty(String x) {
			return x == null || x == "";	
		}
		public static bool IsEmpty(String[] x) {
			return x == null || x.Length == 0;	
		}
	}
}
