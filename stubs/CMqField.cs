// Stand-in for MqDBTools404's CMqField and CMqFieldCollection, which are not on this machine:
// they hold what the caller gives them.
using System.Collections.Generic;

namespace MqDBTools404
{
    public class CMqField
    {
        public string FieldGID { get; set; }
        public int FieldID { get; set; }
        public string FieldName { get; set; }
        public string FieldCaption { get; set; }
        public string OriginalFieldCaption { get; set; }
        public string LabelCaption { get; set; }
        public int FieldDataType { get; set; }
        public long FieldDataSize { get; set; }
        public string TableName { get; set; }
        public int TableDSType { get; set; }
        public string FieldValueTable { get; set; }
        public int ValueTableDSType { get; set; }
        public string ValueTableIDField { get; set; }
        public string ValueTableNameField { get; set; }
        public string AliasSourceTable { get; set; }
        public string Where { get; set; }
        public long ContainerType { get; set; }
        public string BoundControlName { get; set; }
        public bool CanQueryBy { get; set; }
        public bool ChoiceOrder { get; set; }
        public long ControlType { get; set; }
        public long DataViewID { get; set; }
        public string DestinationTab { get; set; }
        public int DestinationTabID { get; set; }
        public bool Editable { get; set; }
        public bool Enabled { get; set; }
        public bool KeepHistory { get; set; }
        public double RelatedField { get; set; }
        public long RelationShipType { get; set; }
        public bool Required { get; set; }
        public bool Visible { get; set; }
    }

    public class CMqFieldCollection
    {
        private List<CMqField> m_oFields = new List<CMqField>();

        public void Add(CMqField oField)
        {
            m_oFields.Add(oField);
        }

        public object[] Items()
        {
            return m_oFields.ToArray();
        }
    }
}
