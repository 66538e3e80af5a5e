/*
 * Static helpers that find a direct child by name and format numbers for display, plus a
 * gold-to-ruby conversion that rounds up.
 */
using UnityEngine;

public class Utils : MonoBehaviour 
{
	/// <summary>
	/// 자식 객체 찾기
	/// </summary>
	/// <returns>The child game object.</returns>
	/// <param name="fromGameObject">From game object.고객체</param>
	/// <param name="withName">찾는 자식 명.</param>
	public static GameObject getChildGameObject( GameObject fromGameObject, string withName ) 
	{
        // Checks only direct children; the first match in hierarchy order wins, and null is
        // returned when none matches.
        foreach (Transform t in fromGameObject.transform)
        {
            if (t.name.Equals(withName))
            {
                return t.gameObject;
            }
        }
        return null;
	}

	/// <summary>
	/// 입력된 숫자를 1000단위 구분컴마(,) 붙임
	/// </summary>
	/// <returns>The display number comma.</returns>
	/// <param name="value">Value.</param>
	public static string GetDisplayNumberComma(long value)
	{
		// Groups thousands with separators taken from the current culture, for example 1234567
		// gives "1,234,567".
		return string.Format("{0:#,##0}", value);
	}

	public static string GetDisplayNumberComma(ulong value)
	{
		return string.Format("{0:#,##0}", value);
	}

	public static string GetDisplayNumberPercent(float value)
	{
		// Prints two decimals and a percent sign without multiplying by 100, so 12.5 gives
		// "12.50%".
		return string.Format("{0:0.00}%", value);
	}	

	public static string GetDisplayCurrency(long value)
	{
		// Zero is handled separately because the "#,###" pattern prints nothing for 0.
		if ( value == 0 )
		{
			return value.ToString();
		}

		// Values longer than five characters are shown in truncated thousands: 123456 becomes
		// "123K", while 99999 stays "99,999". For negative values the minus sign counts toward the
		// length.
		if ( value.ToString().Length > 5 )
		{
			return string.Format("{0:#,###}K", value / 1000);
		}
		else
		{
			return string.Format("{0:#,###}", value);
		}
	}

	public static string GetDisplayCurrency(ulong value)
	{
		if ( value == 0 )
		{
			return value.ToString();
		}
		
		// Same rules as the long overload.
		if ( value.ToString().Length > 5 )
		{
			return string.Format("{0:#,###}K", value / 1000);
		}
		else
		{
			return string.Format("{0:#,###}", value);
		}
	}

	public static int GetGoldToRuby(long value)
	{
		int ruby = 0;
		// Divides by 50000 and rounds up: 50000 gives 1 ruby and 50001 gives 2. Zero or negative
		// gold gives 0.
		if ( value > 0 ) // ! Safe.
		{
			ruby = (int)( value / 50000 );
			if ( value % 50000 > 0 )
			{
				++ruby;
			}
		}
		
		return ruby;
	}
}
