/*
 * Holds the metadata of one field as settable properties and builds a choice table for it.
 * GetChoiceList creates a DataAccessChoiceTable from the data store collection given to the
 * constructor. It passes TableDSType and TableName to that table and gives it WhereDefinition as
 * its where conditions. Those properties should therefore be set before GetChoiceList is called.
 */
using System;
using System.Collections.Generic;
using MqDBTools404;
using MqUtilsNET;
using VNDBUtils.Enums;

namespace VNDBUtils
{
    /// <remarks>
    /// Need to declare changes to this as public to fix TEB#5434.
    /// </remarks>
    public class VNField
    {
        #region Public Methods

        #region Dependencies Properties

        /// <summary>
        /// Holds the table from the latest GetChoiceList call; it is reset to null at the start of
        /// each call.
        /// </summary>
        private DataAccessChoiceTable _dataAccessChoiceTable;
        private CMqDataStoreCollection _cMqDataStoreCollection;

        /// <summary>
        /// The collection is kept and handed to every choice table this field creates.
        /// </summary>
        public VNField(CMqDataStoreCollection cMqDataStoreCollection)
        {
            _cMqDataStoreCollection = cMqDataStoreCollection;
        }

        #endregion

        public bool ChoiceOrder { get; set; }
        public bool Enabled { get; set; }
        public bool Required { get; set; }
        public long FieldDataSize { get; set; }
        public cenDataTypeEnum FieldDataType { get; set; }
        public long FieldID { get; set; }
        public string FieldCaption { get; set; }
        public string FieldName { get; set; }
        public string FieldValueTable { get; set; }
        public string TableName { get; set; }
        public Boolean KeepHistory { get; set; }
        public bool CanQueryBy { get; set; }
        public string BoundControlName { get; set; }
        public string DestinationTab { get; set; }
        public int DestinationTabID { get; set; }
        public bool Editable { get; set; }
        public long ContainerType { get; set; }
        public double RelatedField { get; set; }
        //Tab Order Tool's FieldNameInField Property
        public string LabelCaption { get; set; }
        //Added new column to the DLMap Table to support choice fields with Alias Tables.
        public string AliasSourceTable { get; set; }
        public string WhereDefinition { get; set; }
        //Supports special where clause qualifications for some choices.
        public string WhereResolved { get; set; }

        #region Get Choice List

        public DataAccessChoiceTable GetChoiceList()
        {
            _dataAccessChoiceTable = null;
            try
            {
                // A new table is built on each call, so property changes made after an earlier
                // call take effect.
                _dataAccessChoiceTable =
                    new DataAccessChoiceTable(_cMqDataStoreCollection, TableDSType, TableName);

                // Uses WhereDefinition as given, not WhereResolved.
                _dataAccessChoiceTable.WhereConditions = WhereDefinition;
             

            }
            catch (Exception)
            {
                // Rethrows unchanged, so a failure in the constructor leaves the field null and
                // the exception reaches the caller with its stack intact.
                throw;
            }

            return _dataAccessChoiceTable;
        }



        #endregion

        #endregion

        #region Set and Get Properties
        public long RelationshipType { get; set; }
        public long ControlType { get; set; }
        /// <summary>
        /// Passed together with TableName to the DataAccessChoiceTable constructor in
        /// GetChoiceList.
        /// </summary>
        public cenDataStoreType TableDSType { get; set; }
        public cenDataStoreType ValueTableDSType { get; set; }
        public long DataViewID { get; set; }
        public string ValueTableIDFld { get; set; }
        public string ValueTableNameFld { get; set; }
        public string OrigFieldCaption { get; set; }
        public bool Visible { get; set; }

        #endregion

    }
}
