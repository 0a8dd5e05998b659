/*
 * Keeps its own copy of a sequence of Person objects for the Lua layer, offers scripts the all
 * method alone, and hands out a new PersonIterator over that copy on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LuaInterfaceLite;

namespace LuaTest1
{
	/// <summary>
	/// The persons of the test Context; scripts walk them with "for pers in persons.all() do".
	/// </summary>
	public class PersonList : LuaBindable
	{
		private List<Person> persons;

		public PersonList(IEnumerable<Person> persons)
		{
			// Copying the list means later changes to the passed sequence do not reach scripts.
			this.persons = new List<Person>(persons);
		}

		public PersonIterator all() {
			return new PersonIterator(persons.GetEnumerator());
		}

		public List<MethodInfo> getMethods() {
			List<MethodInfo> lstMethods = new List<MethodInfo>();
			lstMethods.Add(typeof(PersonList).GetMethod("all"));
			return lstMethods;
		}

		public object getLuaIndexedValue(Lua lua, string name) {
			return null;
		}

		public class PersonIterator : IteratorWrapper
		{
			public PersonIterator(IEnumerator enumer) : base(enumer)
			{
			}

			/// <summary>
			/// Null marks the end, once the enumerator has no more persons.
			/// </summary>
			public override LuaBindable next() {
				if (enumer.MoveNext())
					return (Person)enumer.Current;
				return null;
			}
		}
	}
}
