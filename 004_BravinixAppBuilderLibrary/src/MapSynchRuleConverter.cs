/*
 * Offers a drop-down of sync policy names for a string property in a property grid, taken from the
 * application metadata of the edited map object.
 */
using System.ComponentModel;
using Bravinix.ProjectObjectModel;
using System;

namespace Bravinix.AppBuilder.Library
{
	public class MapSynchRuleConverter : StringConverter 
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Objects that don't implement IMapPropertyInterface get null. A missing table name or
			// policy list gives a one-entry message list, and real names come back sorted.
			if (context.Instance is IMapPropertyInterface)
			{
				mapObject field = ((IMapPropertyInterface)context.Instance).GetMapObject();
				string tableName=field.getTableName();
				if(tableName==null) 
                    return new TypeConverter.StandardValuesCollection(new string[] { "Table not found in metadata" });
				field.getApplication().metadata.findTable(tableName);
				string[] lst=field.getApplication().metadata.getSynchPolicyNames();
				if(lst == null )
				    return new TypeConverter.StandardValuesCollection(new string[] {"table " + tableName + " not found"});
				Array.Sort(lst);
				return new TypeConverter.StandardValuesCollection(lst);
			}
			return null;
		}
	}
}
