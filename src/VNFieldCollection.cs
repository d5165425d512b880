/*
 * Looks up a single field in a wrapped field collection by name, caption or GID. The name and
 * caption lookups read Items() as a dynamic array, take the first LINQ match, log a warning on
 * both hit and miss, and turn a hit into a new VNField through MapToVNField. The data store
 * collection given to the two-argument constructor is passed into every VNField built here. The
 * GID lookup instead returns the stored CMqField itself, with no mapping.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Linq.Dynamic;
using System.Data;

using MqUtilsNET;
using MqDBTools404;

namespace VNDBUtils
{
    public class VNFieldCollection
    {
        /// <summary>
        /// Set only by the two-argument constructor; after the one-argument constructor it stays
        /// null, and each mapped VNField then receives null.
        /// </summary>
        CMqDataStoreCollection _cMqDataStoreCollection;

        public CMqFieldCollection MqFields { get; }

        public VNFieldCollection(CMqFieldCollection oMqFieldCol)
        {
            MqFields = oMqFieldCol;
        }

        public VNFieldCollection(CMqFieldCollection oMqFieldCol, CMqDataStoreCollection cMqDataStoreCollection)
        {
            MqFields = oMqFieldCol;
            _cMqDataStoreCollection = cMqDataStoreCollection;
            
        }

        //Finds a field based on its FieldName- must be exact
        public VNField GetFieldByName(string fieldName)
        {
            VNField fieldFound = null;

            // Casting to dynamic[] lets the query read members by name at runtime; the cast throws
            // InvalidCastException if Items() does not return an object array.
            var itemsCol = (dynamic[])MqFields.Items();

            // Only single-choice fields (FieldDataType cenSingleChoice) match, so a field with the
            // right name but any other data type returns null here; use GetFieldByNameNoType to
            // ignore the type.
            var Field = from x in itemsCol where x.FieldName == fieldName && x.FieldDataType == (int)cenDataTypeEnum.cenSingleChoice select x;

            // When several fields share the name, the first in collection order wins; with no
            // match this is null.
            var FieldByName = Field.FirstOrDefault();

            if(FieldByName == null)
            {
                MqEventLog.LogWarning("GetFieldByName - FieldByName == null");
                return fieldFound;
            }
            else
            {
                MqEventLog.LogWarning("GetFieldByName - FieldByName == Field");
                fieldFound = MapToVNField(FieldByName);
                return fieldFound;
            }

        }

        //Gets VNField based on FieldName- no type string is passed as is.
        public VNField GetFieldByNameNoType(string fieldName)
        {
            VNField fieldFound = null;

            var itemsCol = (dynamic[])MqFields.Items();

            // With no data type filter, a field of any type matches, so this can find fields that
            // GetFieldByName rejects.
            var Field = from x in itemsCol where x.FieldName == fieldName select x;

            var FieldByName = Field.FirstOrDefault();

            if (FieldByName == null)
            {
                MqEventLog.LogWarning("GetFieldByName - FieldByName == null");
                return fieldFound;
            }
            else
            {
                MqEventLog.LogWarning("GetFieldByName - FieldByName == Field");
                fieldFound = MapToVNField(FieldByName);
                return fieldFound;
            }

        }

        /// <summary>
        /// Returns the first field whose FieldCaption equals the argument, mapped to a VNField, or
        /// null when none matches.
        /// </summary>
        public VNField GetFieldByCaption(string fieldCaption)
        {
            VNField fieldFound = null;

            var itemsCol = (dynamic[])MqFields.Items();

            // The == is bound at runtime, so for string captions the match is exact and
            // case-sensitive.
            var Field = from x in itemsCol where x.FieldCaption == fieldCaption select x;

            var FieldByName = Field.FirstOrDefault();

            if (FieldByName == null)
            {
                MqEventLog.LogWarning("GetFieldByName - FieldByName == null");
                return fieldFound;
            }
            else
            {
                MqEventLog.LogWarning("GetFieldByName - FieldByName == Field");
                fieldFound = MapToVNField(FieldByName);
                return fieldFound;
            }
        }


        //Finds the field with this FieldGID, else null
        public CMqField GetFieldByGID(string fieldGID)
        {
            // Cast<CMqField> throws if any item is not a CMqField; the result is not mapped, so it
            // carries no data store collection.
            return MqFields.Items().Cast<CMqField>().FirstOrDefault(x => x.FieldGID == fieldGID);
        }

        /// <summary>
        /// Copies each property through dynamic member access, so a member missing on the source
        /// throws at runtime rather than at compile time. Some names differ between the two sides,
        /// for example OriginalFieldCaption becomes OrigFieldCaption and ValueTableIDField becomes
        /// ValueTableIDFld. The source Where value fills both WhereDefinition and WhereResolved,
        /// and integer type codes are cast to cenDataTypeEnum and cenDataStoreType.
        /// </summary>
        private VNField MapToVNField(dynamic cMqField)
        {
            var newVNField = new VNField(_cMqDataStoreCollection)
            {
                FieldName = cMqField.FieldName,
                TableName = cMqField.TableName,
                FieldValueTable = cMqField.FieldValueTable,
                AliasSourceTable = cMqField.AliasSourceTable,
                ContainerType = cMqField.ContainerType,
                WhereDefinition = cMqField.Where,
                BoundControlName = cMqField.BoundControlName,
                CanQueryBy = cMqField.CanQueryBy,
                ChoiceOrder = cMqField.ChoiceOrder,
                ControlType = cMqField.ControlType,
                DataViewID = cMqField.DataViewID,
                DestinationTab = cMqField.DestinationTab,
                DestinationTabID = cMqField.DestinationTabID,
                Editable = cMqField.Editable,
                Enabled = cMqField.Enabled,
                FieldCaption = cMqField.FieldCaption,
                FieldDataSize = cMqField.FieldDataSize,
                FieldID = cMqField.FieldID,
                FieldDataType = (cenDataTypeEnum)cMqField.FieldDataType,
                KeepHistory = cMqField.KeepHistory,
                LabelCaption = cMqField.LabelCaption,
                OrigFieldCaption = cMqField.OriginalFieldCaption,
                RelatedField = cMqField.RelatedField,
                RelationshipType = cMqField.RelationShipType,
                Required = cMqField.Required,
                TableDSType = (cenDataStoreType)cMqField.TableDSType,
                ValueTableDSType = (cenDataStoreType)cMqField.ValueTableDSType,
                ValueTableIDFld = cMqField.ValueTableIDField,
                ValueTableNameFld = cMqField.ValueTableNameField,
                Visible = cMqField.Visible,
                WhereResolved = cMqField.Where

            };
            return newVNField;
        }


    }
}
