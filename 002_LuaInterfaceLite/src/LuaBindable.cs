using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace LuaInterfaceLite {
    /// <summary>
    /// An object scripts can use: reads of its keys come to getLuaIndexedValue (a number key to
    /// getLuaIndexedValue(Lua, int) where the class has one), writes go to its properties, and
    /// getMethods lists the methods scripts may call.
    /// </summary>
    public interface LuaBindable {
        object getLuaIndexedValue(Lua lua, string name);

        List<MethodInfo> getMethods();
    }

    /// <summary>
    /// Carries a value that is no LuaBindable (e.g. a byte array) through a script and back.
    /// </summary>
    public class LuaBindableObject : LuaBindable {
        private object obj;

        public LuaBindableObject(object obj) {
            this.obj = obj;
        }

        public object getObject() {
            return obj;
        }

        public object getLuaIndexedValue(Lua lua, string name) {
            return null;
        }

        public List<MethodInfo> getMethods() {
            return null;
        }
    }

    /// <summary>
    /// Read by string key only (see MetaTableProxy.Index).
    /// </summary>
    public interface IndexedList {
        object get(string key);
    }

    /// <summary>
    /// Returned by a method, it reaches the script as a function giving the next object on each
    /// call and nil at the end.
    /// </summary>
    public abstract class IteratorWrapper {
        protected IEnumerator enumer;

        protected IteratorWrapper(IEnumerator enumer) {
            this.enumer = enumer;
        }

        public abstract LuaBindable next();
    }

    /// <summary>
    /// As IteratorWrapper, over strings.
    /// </summary>
    public abstract class StringIteratorWrapper {
        protected IEnumerator enumer;

        protected StringIteratorWrapper(IEnumerator enumer) {
            this.enumer = enumer;
        }

        public abstract string next();
    }
}
