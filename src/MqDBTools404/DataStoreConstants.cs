namespace MqDBTools404
{
	using System;
	using System.Runtime.InteropServices;

	#region Constants used by Common DataStore

	/// <summary>
	/// cenDataTypeEnum
	/// </summary>
	[Guid("AC25F602-4227-11D4-9703-00105AA730A1")]
	public enum cenDataTypeEnum
	{
		/// <summary>
		/// Boolean
		/// </summary>
		cenBoolean			= 1,
		/// <summary>
		/// Currency
		/// </summary>
		cenCurrency			= 5,
		/// <summary>
		/// Date
		/// </summary>
		cenDate			= 8,
		/// <summary>
		/// Text
		/// </summary>
		cenText			= 10,
		/// <summary>
		/// Memo
		/// </summary>
		cenMemo			= 12,
		/// <summary>
		/// Time
		/// </summary>
		centime			= 101,
		/// <summary>
		/// Number
		/// </summary>
		cenNumber			= 102,
		/// <summary>
		/// SingleChoice
		/// </summary>
		cenSingleChoice		= 103,
		/// <summary>
		/// MultiChoice
		/// </summary>
		cenMultiChoice		= 104,
		/// <summary>
		/// SCC (Subject Category Code)
		/// </summary>
		cenSCC			= 105
	}
	#endregion



	/// <summary>
	/// cenDataStoreType, are present to represent a physical
	///  model data store type
	/// </summary>
	[Guid("AC25F5E6-4227-11D4-9703-00105AA730A1")]
	public enum cenDataStoreType
	{
		/// <summary>
		/// It is what the default Model the server loads.
		/// </summary>
		cenClientDB			= 0x1,
		/// <summary>
		/// Values are single bits, so store types can be combined with bitwise OR and tested with
		/// AND.
		/// </summary>
		cenAdmin			= 0x2,
		cenLibrary			= 0x4,
		cenLicenses			= 0x8,
		cenUsers			= 0x10,
		cenDat				= 0x20,
		cenDef				= 0x40,
		cenUsr				= 0x80,
		cenWeb				= 0x100,
		/// <summary>
		/// Each member doubles the previous one, from 0x1 up to 0x20000, with no gaps.
		/// </summary>
		cenSystemDB			= 0x200,
		cenTemplateDB		= 0x400,
		cenCensusServer		= 0x800,
		cenAdminServer		= 0x1000,
		cenCenslibServer	= 0x2000,
		cenTemp				= 0x4000,
		/// <summary>
		/// cenAny is a separate bit, not the union of the other flags.
		/// </summary>
		cenAny				= 0x8000,
		cenSecuredDB		= 0x10000,
		/// <summary>
		/// Adding a member should use the next free bit so that existing combinations keep their
		/// meaning.
		/// </summary>
		cenAuth				= 0x20000
	}
}
