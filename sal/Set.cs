/*
 * Wraps a List to give an insertion-ordered collection whose Add rejects an element already
 * present, using the element type's default equality. All other members hand straight to the list.
 */
using System;
using System.Collections.Generic;

namespace sal
{
    public class Set<TElement> : ICollection<TElement>
    {
    private List<TElement> _List;

    public Set()
    {
        _List = new List<TElement>();
    }


    public TElement this[Int32 aIndex]  // Indexer declaration
    {
        get 
        {
        return _List[aIndex];
        }
 
        set 
        {
        _List[aIndex] = value;
        }
    }
  
    
    /// <summary>
    /// Contains is a linear scan, so each Add costs O(n). A duplicate throws an Exception whose
    /// message carries the element's ToString.
    /// </summary>
    public void Add(TElement aItem)
    {
        if (this.Contains(aItem))
        {
        throw new Exception(GetType().FullName + String.Format(".Add {0}", aItem.ToString()));
        }

        _List.Add(aItem);
    }

    public void Clear()
    { 
        _List.Clear();
    }

    public Boolean Contains(TElement aItem)
    {
        return _List.Contains(aItem);
    }

    public void CopyTo(TElement[] aArray, int aArrayIndex)
    { 
        _List.CopyTo(aArray, aArrayIndex);
    }

    public Boolean Remove(TElement aItem)
    {
        return _List.Remove(aItem);
    }

    public int Count
    { 
        get { return _List.Count; } 
    }

    public Boolean IsReadOnly
    { 
        get { return false; } 
    }

    IEnumerator<TElement> IEnumerable<TElement>.GetEnumerator()
    {
        return _List.GetEnumerator();
    }

    /// <summary>
    /// A foreach over a Set&lt;T&gt; variable binds to this public non-generic method, so items
    /// arrive as object and are cast to the loop variable's type. IEnumerable&lt;T&gt; consumers
    /// get the explicit generic version instead.
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator()
    {
        return _List.GetEnumerator();
    }
    }
    
}
