/*
 * Stores year, month and day as separate ints and builds a DateTime only when Value is read.
 * Comparison and Empty both go through that conversion.
 */
using System;

namespace sal
{
    public class Date: IComparable
    {
    private static Date _Empty;

    private int _Year;
    private int _Month;
    private int _Day;
        
    /// <summary>
    /// There is no range check here. For example, new Date(1, 13, 1) constructs fine, but reading
    /// Value then throws ArgumentOutOfRangeException from DateTime.
    /// </summary>
    public Date(int aYear, int aMonth, int aDay)
    {
        _Year = aYear;
        _Month = aMonth;
        _Day = aDay;
    }

    int IComparable.CompareTo(Object aObject)
    { 
        if (!(aObject is Date))
        {
        String zClassName = GetType().FullName;
        String zMethodName = "CompareTo(aObject)";
        String zExceptionMessage = String.Format("{0} is not a date.", aObject);
        Exception zException = new Exception(new ExceptionFormat(zClassName, zMethodName, zExceptionMessage).Message);
        throw zException;
        }

    Date lDate = (Date)aObject;

    return this.Value.CompareTo(lDate.Value);
    }
    
    public DateTime Value
    {
        get { return new DateTime(_Year, _Month, _Day); }
    }

    /// <summary>
    /// Lazily creates one shared Date(1, 1, 1), the earliest day DateTime allows, and returns that
    /// same instance on later reads.
    /// </summary>
    public static Date Empty
    {
        get
        {
        if (_Empty == null)
        {
            _Empty = new Date(1, 1, 1);
        }

        return _Empty;
        }
    }
    }
}
