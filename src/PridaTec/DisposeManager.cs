/*
 * Keeps one shared list of disposable objects and disposes them all at once, in the order they
 * were added, then empties the list.
 */
using System.Collections.Generic;

namespace PridaTec
{
    public class DisposeManager : Singleton<DisposeManager>
    {
        public List<IDisposeClass> mDisposeObjs = new List<IDisposeClass>();

        public void DisposeAll()
        {
            // Count is read once, so an entry added during a Dispose call is skipped in this pass
            // and then removed by Clear.
            int count = mDisposeObjs.Count;
            for (int i = 0; i < count; i++)
            {
                mDisposeObjs[i].Dispose();
            }
            mDisposeObjs.Clear();
        }

        public void addDispose(IDisposeClass disposeClass)
        {
            mDisposeObjs.Add(disposeClass);
        }
    }
}
