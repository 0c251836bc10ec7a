using UnityEngine;
using System;

/*
 * 时间格式说明
yyyy 年的 4 位数表示
yy  年的最后 2 位数表示
MM  月份数字，前导零
M  月份数字
dddd 星期几，完整的周日期名
ddd 星期几，缩写周日期名
dd 月份中的某天，带前导零
d  月份中的某天
HH 小时，24 小时格式，带前导零
H  小时，24 小时格式
hh 小时，12 小时格式，带前导零
h 小时，12 小时格式
mm 分钟，带前导零
m 分钟
ss 秒，带前导零
s 秒
ms 毫秒，带前导零
fff 毫秒，3 位数表示
*/
public class DateTimeUtil
{
	public DateTimeUtil()
	{
	}
	
	/// <summary>
	/// This is the Unix epoch in UTC. Inputs are seconds since it.
	/// </summary>
	public static System.DateTime epochStart = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
	
	public static string time_to_string(double _v)
	{
		return time_to_string_format(_v, "yyyy-MM-dd HH:mm:ss");
	}
	
	public static string time_to_string_e8(double _v)
	{
		return time_to_string_format_e8(_v, "yyyy-MM-dd HH:mm:ss");
	}
	
	public static string time_to_string_e8_short(double _v)
	{
		return time_to_string_format_e8(_v, "MM-dd HH:mm");
	}
	
	public static string time_to_string_format(double _v, string _f)
	{
		return epochStart.AddSeconds(_v).ToString( _f );
	}
	
	public static string time_to_string_format_e8(double _v, string _f)
	{
		// 28800 seconds is 8 hours, so UTC+8 is shown. For example, 0 gives "1970-01-01 08:00:00".
		return epochStart.AddSeconds(_v + 28800).ToString( _f );
	}
	
	public static double get_timestamp()
	{
		// This is in milliseconds and shifted by 8 hours, so it is not a real UTC timestamp. Use
		// get_timestamp_utc for that.
		return (DateTime.UtcNow.AddHours(8.0) - epochStart).TotalMilliseconds;
	}
	
	public static double get_timestamp_utc()
	{
		return (DateTime.UtcNow - epochStart).TotalMilliseconds;
	}
}
