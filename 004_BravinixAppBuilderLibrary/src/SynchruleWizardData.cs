/*
 * Holds the settings gathered for a synch rule wizard as public fields, with no behavior of its
 * own. Nothing here initializes them, so every field starts at its type's default.
 */
using System;
using Bravinix.ProjectObjectModel;

namespace Bravinix.AppBuilder.Library
{
    public class SynchRuleWizardData
    {
       
        public mapProject project;
      
        public mapMetaData mapMetadata;
       
        public mapSynchPolicy policyall;
      
        public mapSynchPolicy policy;
        public bool forNewProj;
        public bool addPolicyWhenComplete;
        public bool forFind;
        public String copyfromrule;
     
        public mapTabs tabs;
        public bool includeFind;
        public string rulename;

    }
}
