/*
 * Represents a very large one-dimensional position as whole millions in High plus a remainder in
 * Low. Low is a double, so fine fractional steps stay precise even when the total is huge.
 * Arithmetic works on Low and then carries or borrows units of 1,000,000 into High. Ordering
 * compares High first and Low second. Distance and the UPosition minus operator both return the
 * non-negative gap whichever operand is larger. Multiply and the integer operators instead go
 * through the combined long value and split it back.
 */
using UnityEngine;


public struct UPosition
{
  public long High;
  /// <summary>
  /// Remainder below one million, kept as a double so per-frame fractional movement accumulates
  /// between carries.
  /// </summary>
  public double Low;

  public UPosition( long high, double low) { High = high; Low = low; }
  /// <summary>
  /// Splits a long into millions and remainder: for example, 15,250,000 gives High 15 and Low
  /// 250,000. For negative input both parts come out negative, because C# division and remainder
  /// truncate toward zero.
  /// </summary>
  public UPosition( long nValue ) { High = nValue / 1000000; Low = nValue % 1000000; }

  /// <summary>
  /// Recombines the two parts into a long and drops Low's fraction: for example, High 3 with Low
  /// 42.7 gives 3,000,042.
  /// </summary>
  public long value { get { return High * 1000000 + (long)Low; } }
  public void Clear() { High = 0; Low = 0; }
  
  /// <summary>
  /// Subtracts the smaller position from the larger and borrows a million when Low goes negative.
  /// For example, 5/100 minus 3/900,000 gives High 2 and Low -899,900, which becomes High 1 and Low
  /// 100,100.
  /// </summary>
  public static UPosition Distance( UPosition l, UPosition r )
  {
    UPosition ret = new UPosition();
    if (l == r)
    {
      ret.High = 0;
      ret.Low = 0;
    }
    else if (l > r) 
    {
      ret.High = l.High - r.High;
      ret.Low = l.Low - r.Low;
      if (ret.Low < 0)
      {
        ret.High--;
        ret.Low += 1000000;
      }
    }
    else
    {
      ret.High = r.High - l.High;
      ret.Low = r.Low - l.Low;
      if (ret.Low < 0)
      {
        ret.High--;
        ret.Low += 1000000;
      }
    }
    return ret;
  }

  public void Set( long nPosHigh, double fPosLow ) { High = nPosHigh; Low = fPosLow; }
  public void Set(long nValue) { High = nValue / 1000000; Low = nValue % 1000000; }

  public void Multiply( double fFactor )
  {
    // Goes through the truncated long value, so Low's fraction is lost before scaling; the
    // fraction of the product is then kept in Low.
    double number = value;
    number *= fFactor;
    High = (long)( number / 1000000 );
    Low = number % 1000000;
  }

  public override string ToString()
  {
    return string.Empty;
  }

  public override bool Equals(object o)
  {
    // Equality uses the == operator, which needs both High and Low to match exactly.
    return ( this == (UPosition)o ) ? true : false;
  }

  public override int GetHashCode()
  {
    return (int)High + (int)Low;
  }
  //
  // 연산자
  //
  public static bool operator >=( UPosition l, UPosition r )
  {
    // The ordering operators are lexicographic: High decides, and Low only breaks ties.
    if (l.High > r.High) return true;
    else if ((l.High == r.High) && (l.Low >= r.Low)) return true;
    return false;
  }

  public static bool operator <=( UPosition l, UPosition r )
  {
    if (l.High < r.High) return true;
    else if ((l.High == r.High) && (l.Low <= r.Low)) return true;
    return false;
  }

  public static bool operator >( UPosition l, UPosition r )
  {
    if (l.High > r.High) return true;
    else if ((l.High == r.High) && (l.Low > r.Low)) return true;
    return false;
  }

  public static bool operator <(UPosition l, UPosition r)
  {
    if (l.High < r.High) return true;
    else if ((l.High == r.High) && (l.Low < r.Low)) return true;
    return false;
  }

  public static UPosition operator +( UPosition l, double fDelta )
  {
    // Adds the delta to Low and moves whole millions into High. For example, Low 900,000 plus
    // 250,000 gives 1,150,000, so i = 1, High rises by 1 and Low becomes 150,000.
    l.Low += fDelta;
    if (l.Low >= 1000000)
    {
      long i = (long)( l.Low / 1000000.0f );
      l.High += i;
      l.Low -= 1000000 * i;
    }
    return l;
  }

  public static UPosition operator +( UPosition l, UPosition r )
  {
    // Adds part by part and carries at most one million, which is enough when each Low is below a
    // million.
    l.High += r.High;
    l.Low += r.Low;
    if (l.Low >= 1000000)
    {
      l.High += 1;
      l.Low -= 1000000;
    }
    return l;
  }

  public static UPosition operator -( UPosition l, double fDelta )
  {
    // On underflow it borrows enough millions and wraps the remainder. For example, Low 100 minus
    // 300 gives -200, so i = 1, High falls by 1 and Low becomes 999,800.
    l.Low -= fDelta;
    if (l.Low < 0)
    {
      long i = -(long)( l.Low / 1000000.0f ) + 1;
      l.High -= i;

      double n = l.Low % 1000000;
      l.Low = 1000000 + n;
    }
    return l;
  }

  public static UPosition operator -( UPosition l, UPosition r )
  {
    // Returns the absolute gap like Distance, so a - b equals b - a.
    if (l >= r)
    {
      l.High -= r.High;
      l.Low -= r.Low;
      if (l.Low < 0)
      {
        l.High -= 1;
        l.Low += 1000000;
      }
      return l;
    }
    
    r.High -= l.High;
    r.Low -= l.Low;
    if (r.Low < 0)
    {
      r.High -= 1;
      r.Low += 1000000;
    }
    return r;
  }

  public static UPosition operator *( UPosition l, int nMultiply )
  {
    // Works on the truncated long value and rebuilds the result through the long constructor.
    long nValue = l.value;
    nValue *= nMultiply;
    return new UPosition(nValue);
  }

  public static UPosition operator /( UPosition l, int nDivide )
  {
    long nValue = l.value;
    // Integer division on long, so a zero divisor throws DivideByZeroException and the quotient
    // truncates toward zero.
    nValue /= nDivide;
    return new UPosition(nValue);
  }

  public static double operator /( UPosition l, UPosition r )
  {
    // Plain ratio of the combined values; a zero divisor gives infinity or NaN under double
    // arithmetic rather than an exception.
    double d = (double)l.value / (double)r.value;
    return d;
  }

  public static bool operator ==( UPosition l, UPosition r )
  {
    if ((l.High == r.High) && (l.Low == r.Low))
      return true;
    
    return false;
  }

  public static bool operator !=( UPosition l, UPosition r )
  {
    if ((l.High != r.High) || (l.Low != r.Low))
      return true;
    
    return false;
  }
}
