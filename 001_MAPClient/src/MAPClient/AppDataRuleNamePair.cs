using System;

namespace MAPClient
{
    /// <summary>
    /// A synch rule name with the application it runs for (the project's timed and cradle rules).
    /// </summary>
    public class AppDataRuleNamePair
    {
        private String ruleName;
        private AppData appData;

        public AppDataRuleNamePair(String ruleName, AppData appData)
        {
            this.ruleName = ruleName;
            this.appData = appData;
        }

        public String getRuleName()
        {
            return ruleName;
        }

        public AppData getAppData()
        {
            return appData;
        }
    }
}
