/*
 * Static helpers that treat mapObject arrays as immutable lists. Each method builds and returns a
 * new array, so callers must store the result back in place of the old one. Insert and remove
 * operations also flag the owning project as changed, through m_dirty or dirty, when that project
 * can be found. Move reorders by one step and DeepCopy clones each element through deepcopyArray;
 * neither touches the project's flag.
 */
namespace Bravinix.ProjectObjectModel
{
   public class mapArrays
   {

      /// <summary>
      /// Returns a copy one slot longer with toInsert last; a null input array yields a one-element
      /// array. toInsert must not be null, because its project is read afterwards.
      /// </summary>
      public static E[] InsertAtEnd<E>(E[] arrin, E toInsert) where E : mapObject
      {
         E[] arrout;

        if (arrin != null)
         {
            arrout = new E[arrin.Length+1];
            arrin.CopyTo(arrout, 0);
            arrout[arrin.Length] = toInsert;
         }
         else
            arrout = new E[]{toInsert};

         if (toInsert.project != null)
            toInsert.project.m_dirty = true;
         return arrout;

      }
       /// <summary>
       /// Appends each element of toInserts in order through the single-item overload. That
       /// overload reallocates on every call, so n items cause n copies, and the project flag is
       /// set once per item.
       /// </summary>
       public static E[] InsertAtEnd<E>(E[] arrin, E[] toInserts) where E : mapObject
      {
           foreach (E add in toInserts)
           {
               arrin = InsertAtEnd(arrin, add);
           }
           return arrin;

      }

      /// <summary>
      /// Places toInsert at index pos and shifts the rest right; pos may range from 0 to
      /// arrin.Length. For example, [A,B] with pos 1 and X gives [A,X,B], and pos 2 gives [A,B,X].
      /// A null input array ignores pos and returns [X].
      /// </summary>
      public static E[] InsertAt<E>(E[] arrin, E toInsert, int pos)  where E : mapObject
      {
         E[] arrout;
         int i;

         if (arrin != null)
        {
            arrout = new E[arrin.Length + 1];
            for (i = 0; i < pos; i++)
               arrout[i] = arrin[i];
            arrout [pos] = toInsert;
            for (i = pos; i < arrin.Length; i++)
               arrout[i + 1] = arrin[i];
         }
         else
            arrout = new E[]{toInsert};
         if (toInsert.project != null)
            toInsert.project.m_dirty = true;
         return arrout;
        }

      /// <summary>
      /// Same as InsertAtEnd but for untyped object arrays whose new element is a mapObject.
      /// </summary>
      public static object[] InsertAtEndObject(object[] arrin, mapObject toInsert)
      {
         object[] arrout;

         if (arrin != null)
         {
             arrout = new object[arrin.Length+1];
             arrin.CopyTo(arrout,0);
             arrout[arrin.Length] = toInsert;
         }
         else
            arrout = new object[]{toInsert};
         if (toInsert.project != null)
            toInsert.project.m_dirty = true;
         return arrout;

        }

      /// <summary>
      /// Copies every element not Equal to toRemove into an array one shorter. If toRemove is
      /// absent, the copy fills up before the loop ends, and the j == arrout.Length check returns
      /// the original array unchanged. A null toRemove also returns the input as is.
      /// </summary>
      public static E[] RemoveItem<E>(E[] arrin, E toRemove)  where E : mapObject
      {
         if (toRemove== null)
           return arrin;

         E[] arrout = new E[arrin.Length-1];
         int j = 0;
         for (int i = 0 ; i < arrin.Length; i++)
         {
            E o = arrin[i];
            if (false == toRemove.Equals(arrin[i]))
            {
               if (j == arrout.Length)
                 return arrin;
               arrout[j] = arrin[i];
               j ++;
            }
         }
         if (toRemove.project != null)
            toRemove.project.dirty = true;
         return arrout;
     }

      /// <summary>
      /// Compares elements with ==, not Equals, and returns false for a null target. arrin must not
      /// be null.
      /// </summary>
      public static bool Contains<E>(E[] arrin, E toFind)  where E : mapObject
      {
         if (toFind == null)
            return false;
         foreach (E a in arrin)
         {
            if (a == toFind)
               return true;
         }
         return false;
      }      

       /// <summary>
       /// Untyped variant of RemoveItem that matches with reference comparison, returning the input
       /// unchanged when the item is absent. toRemove and its project must be non-null, because
       /// m_dirty is set without a check.
       /// </summary>
       public static object[] RemoveItemObject(object[] arrin, mapObject toRemove)
      {
         object[] arrout = new object[arrin.Length-1];
         int j = 0;
         for (int i = 0 ; i < arrin.Length; i++)
         {
            object o = arrin[i];
            if (toRemove != o)
            {
               if (j == arrout.Length)
                 return arrin;
               arrout[j] = arrin[i];
               j ++;
            }
         }
        toRemove.project.m_dirty = true;
        return arrout;
     }


      /// <summary>
      /// Inserts toInsert just before the element Equal to insertBefore and reports that index
      /// through newControlIndex. After the match, j = 1 shifts every later element one slot right.
      /// For example, [A,B,C] inserting X before B gives [A,X,B,C] with newControlIndex 1. If no
      /// match exists, newControlIndex stays -1 and the last slot keeps its default value.
      /// </summary>
      public static E[] InsertBeforeItem<E>(E[] arrin, E insertBefore, E toInsert, ref int newControlIndex)  where E : mapObject
      {
         E[] arrout = new E[arrin.Length + 1];
         int i = 0,j = 0;
         newControlIndex = -1;
         for (i = 0 ; i < arrin.Length; i++)
         {
            if (arrin[i].Equals(insertBefore))
            {
               arrout[i] = toInsert;
               arrout[i+1] = arrin[i];
               j = 1;
               newControlIndex = i;
             }
            else
               arrout[i + j] = arrin[i];

         }
        toInsert.project.m_dirty = true;
        return arrout;
     }

      /// <summary>
      /// Returns a new array holding deepcopyArray's result for each element, cast back to E; null
      /// gives null.
      /// </summary>
      public static E[] DeepCopy<E>(E[] arrin)  where E : mapObject
      {
       if (arrin == null)
          return null;
       E[] arrout = new E[arrin.Length];

          for (int i = 0; i < arrin.Length; i++)
          {
             arrout[i] = (E)arrin[i].deepcopyArray();
          }

         return arrout;
      }

       /// <summary>
       /// Same as DeepCopy but passes createNewId to each element's deepcopyArray.
       /// </summary>
       public static E[] DeepCopy<E>(E[] arrin, bool createNewId) where E : mapObject
      {
         if (arrin == null)
            return null;
         E[] arrout = new E[arrin.Length];

         for (int i = 0; i < arrin.Length; i++)
         {
             arrout[i] = (E)arrin[i].deepcopyArray(createNewId);
         }

         return arrout;
      }

       /// <summary>
       /// Untyped counterpart of InsertBeforeItem with the same shifting and index rules.
       /// </summary>
       public static object[] InsertBeforeItemObject(object[] arrin, mapObject insertBefore, mapObject toInsert, ref int newControlIndex)
      {
         object[] arrout = new object[arrin.Length + 1];
         int i = 0,j = 0;
         newControlIndex = -1;
         for (i = 0 ; i < arrin.Length; i++)
         {
            if (arrin[i].Equals(insertBefore))
            {
               arrout[i] = toInsert;
               arrout[i+1] = arrin[i];
               j = 1;
               newControlIndex = i;
             }
            else
               arrout[i + j] = arrin[i];

         }
        toInsert.project.m_dirty = true;
        return arrout;
     }
       /// <summary>
       /// Swaps toMove with one neighbour. When up is true, the element before toMove moves after
       /// it; otherwise the element after it moves before it. The extra i++ or i-- skips the slot
       /// just written. For example, with [A,B,C], moving C up gives [A,C,B] and moving A down
       /// gives [B,A,C]. Moving the first item up, the last item down, or an absent item returns an
       /// unchanged copy.
       /// </summary>
       public static E[] Move<E>(E[] arrin, E toMove, bool up) where E : mapObject
      {
         if (arrin == null)
            return null;

         E[] arrout = new E[arrin.Length];
         if (up)
         {
            for (int i = 0; i < arrin.Length; i++)
            {
               if (i < arrin.Length -1 && arrin[i+1] == toMove)
               {
                  arrout[i] = toMove;
                  arrout[i+1] = arrin[i];
                  i ++;  
               }
               else
                  arrout[i] = arrin[i];
            }
         }
         else
         {
            for (int i = arrin.Length-1; i >= 0; i--)
            {
               if (i > 0 && arrin[i-1] == toMove)
               {
                  arrout[i] = toMove;
                  arrout[i-1] = arrin[i];
                  i -- ;
               }
               else
                  arrout[i] = arrin[i];
            }
         }
      return arrout;
      }

      
      }
}
