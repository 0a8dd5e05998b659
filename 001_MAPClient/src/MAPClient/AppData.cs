/*
 * Gives callers a RealAppData reached through a weak reference, so holding this wrapper does not
 * keep the real object alive. Each method casts Target to RealAppData and forwards the call with
 * its arguments unchanged. It returns whatever the real object returns. Once the target has been
 * collected, Target is null and every forwarded call throws a NullReferenceException. Some other
 * owner must hold a strong reference for as long as the wrapper is used.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Windows.Forms;
using MAPClient;
using Bravinix.ProjectObjectModel;
using Bravinix.TalroVik;

//
// WRAPS A REAL APPDATA 
//

namespace MAPClient
{
    public class AppData : WeakReference
    {
        /// <summary>
        /// Numeric codes for kinds of table, given as 0, 1, 4 and 5.
        /// </summary>
        public const int kJoinTable = 0;
        public const int kDetailTable = 1;
        public const int kSecondaryTable = 4;
        public const int kRowObject = 5;

        /// <summary>
        /// The RealAppData is stored only weakly by the WeakReference base.
        /// </summary>
        public AppData(RealAppData realAppData)
            : base(realAppData)
        {
        }

        public WorkSpaceData getGlobalWorkSpaceData()
        {
            // Every forwarding method follows this pattern: cast Target, then call the matching
            // RealAppData member.
            return ((RealAppData)this.Target).getGlobalWorkSpaceData();
        }

        public void setGlobalWorkSpaceData(WorkSpaceData value)
        {
            ((RealAppData)this.Target).setGlobalWorkSpaceData(value);
        }

        public mapApplication getMapApp()
        {
            return ((RealAppData)this.Target).getMapApp();
        }

        public int getNextSessionId()
        {
            // Session ids come from the real object, so every wrapper over the same RealAppData
            // shares one sequence.
            return ((RealAppData)this.Target).getNextSessionId();
        }

        public void runSynch(String rulename)
        {
            ((RealAppData)this.Target).runSynch(rulename);
        }

        /// <summary>
        /// This overload also passes a time in seconds through unchanged.
        /// </summary>
        public void runSynch(String rulename, int seconds)
        {
            ((RealAppData)this.Target).runSynch(rulename, seconds);
        }

        public String getName()
        {
            return ((RealAppData)this.Target).getName();
        }

        public bool getSynchActive()
        {
            return ((RealAppData)this.Target).getSynchActive();
        }

        public void setInitialized(bool value)
        {
            ((RealAppData)this.Target).setInitialized(value);
        }

        public bool isInitialized()
        {
            return ((RealAppData)this.Target).isInitialized();
        }

        public void emptyTables()
        {
            ((RealAppData)this.Target).emptyTables();
        }

        /// <summary>
        /// Table building and emptying run on the real object, so changes show through every
        /// wrapper of it.
        /// </summary>
        public void buildTablesFromXml(mapMetaData mapmetadata)
        {
            ((RealAppData)this.Target).buildTablesFromXml(mapmetadata);
        }

        public BravinixDataTable getDataTable(String tableName)
        {
            return ((RealAppData)this.Target).getDataTable(tableName);
        }

        public int getNumDataDescriptors()
        {
            return ((RealAppData)this.Target).getNumDataDescriptors();
        }

        public Boolean removeAllDataForTable(String tableName)
        {
            return ((RealAppData)this.Target).removeAllDataForTable(tableName);
        }

        public BravinixDataTableDescriptor getDescriptor(String tableName)
        {
            return ((RealAppData)this.Target).getDescriptor(tableName);
        }

        public void setNewRecords(int val)
        {
            ((RealAppData)this.Target).setNewRecords(val);
        }

        public int getNewRecords()
        {
            return ((RealAppData)this.Target).getNewRecords();
        }

        public BravinixDataRow findTableRow(String labeltable, String labeldatafield, String value)
        {
            return ((RealAppData)this.Target).findTableRow(labeltable, labeldatafield, value);
        }

        public mapSynchPolicySettings[] getSynchPolicySettings()
        {
            return ((RealAppData)this.Target).getSynchPolicySettings();
        }

        /// <summary>
        /// This overload looks up settings for one name instead of returning the whole array.
        /// </summary>
        public mapSynchPolicySettings getSynchPolicySettings(String name)
        {
            return ((RealAppData)this.Target).getSynchPolicySettings(name);
        }

        public List<SynchRule> getRulesSorted(String ruleName)
        {
            return ((RealAppData)this.Target).getRulesSorted(ruleName);
        }

        public RealAppData getAppData()
        {
            // Returns the target directly, or null once it has been collected; a caller that keeps
            // the result keeps the object alive.
            return (RealAppData)this.Target;
        }
    }
}
