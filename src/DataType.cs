namespace VNDBUtils
{
    /// <summary>
    /// Codes 1 to 105 match cenDataTypeEnum numerically, so values can be cast between the two
    /// enums.
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// Boolean
        /// </summary>
        Boolean = 1,
        /// <summary>
        /// Currency
        /// </summary>
        Currency = 5,
        /// <summary>
        /// Date
        /// </summary>
        Date = 8,
        /// <summary>
        /// Text
        /// </summary>
        Text = 10,
        /// <summary>
        /// Memo
        /// </summary>
        Memo = 12,
        /// <summary>
        /// Time
        /// </summary>
        Time = 101,
        /// <summary>
        /// Number
        /// </summary>
        Number = 102,
        /// <summary>
        /// SingleChoice
        /// </summary>
        SingleChoice = 103,
        /// <summary>
        /// MultiChoice
        /// </summary>
        MultiChoice = 104,
        /// <summary>
        /// SCC (Subject Category Code)
        /// </summary>
        SCC = 105,
        /// <summary>
        /// Related Record
        /// </summary>
        RelatedRecord = 106,
        /// <summary>
        /// DateTime
        /// </summary>
        DateTime = 109,
        /// <summary>
        /// Codes from 106 upward have no matching member in cenDataTypeEnum.
        /// </summary>
        SubRecordLink = 110,
        Password = 115,
        HTML = 120,
        /// <summary>
        /// Numbering is sparse; keep the existing values unchanged because they are stored codes.
        /// </summary>
        SQLRowVersion = 121
    }
}
