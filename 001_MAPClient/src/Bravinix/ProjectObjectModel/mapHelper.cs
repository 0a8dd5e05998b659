/*
 * Tests a condition value against an actual value under a mapOperators operator and returns true
 * only when the condition holds.
 */
using System;

namespace Bravinix.ProjectObjectModel {
	public class MapHelper {
		public static bool needsUpdate(mapOperators op, String conditionValue, String actualVal) {
			if(op == mapOperators.always) return true;
			if(op == mapOperators.never) return false;
			
			if(conditionValue != null && actualVal != null) {
				if(op == mapOperators.eq && conditionValue == actualVal) return true;
				if(op == mapOperators.neq && conditionValue != actualVal) return true;
				// The condition value is the left operand: with gt, condition "5" and actual "3"
				// gives true, while "05" against "5" fails eq as strings and matches no ordering
				// operator, so the result is false.
				try {
					long cond = Int64.Parse(conditionValue);
					long actual = Int64.Parse(actualVal);
					
					if(op == mapOperators.gt && cond > actual) return true;
					if(op == mapOperators.gteq && cond >= actual) return true;	
					if(op == mapOperators.lteq && cond <= actual) return true;
					if(op == mapOperators.lt && cond < actual) return true;	
				} catch(FormatException) {
					return false;	
				}
			}
			return false;
		}
	}
}
