/*
 * Holds the message texts that the other files pass to thrown exceptions, such as
 * E_INTERFACEUNIMPL_MSG in InvokeByDispID and E_ERRORINDEXTYPE_MSG in GetIntIndex.
 */
using System;

namespace TALDANEX.Entities.FeatureClassExtInfo
{
	/// <summary>
	/// Serialized class IEED documentation.
	/// </summary>
	[Serializable()]
	public static class IEED
	{
		public const string E_UNKNOWN_MSG = "未知错误";
		public const string E_NOOBJECTOFINDEX_MSG = "索引下的对象不存在";
		public const string E_ERRORINDEXTYPE_MSG = "错误的索引类型";
		public const string E_INTERFACEUNIMPL_MSG = "该接口未实现";
		public const string E_UNMATCHABLEINTERFACE_MSG = "与该接口的类型不能匹配";
		public const string E_INVALIDECONDTYPE_MSG = "非法的条件类型号";
		public const string E_INVALIDEDATATYPE_MSG = "无效的数据类型";

	}
}
