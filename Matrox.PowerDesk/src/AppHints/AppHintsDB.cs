/*
 * Keeps per-application hint settings as a table of application name to inner table, loaded from
 * and saved to the settings store under the "AppHints" key. Each ApplicationSettings handed out is
 * built around the inner table stored for that name, and Save writes the whole outer table back as
 * one setting.
 */
namespace Matrox.PowerDesk.AppHints
{
    using System;
    using System.Collections;
    using Matrox.PowerDesk.Settings;

    public class AppHintsDB
    {
        private Hashtable mApplications;

        #region Static creators
        /// <summary>
        /// Returns null rather than an empty database when no "AppHints" setting exists, so callers
        /// must check before use.
        /// </summary>
        public static AppHintsDB FromReader(ISettingsReader reader)
        {
            Hashtable table = (Hashtable)reader.GetSetting("AppHints");
            return table != null ? new AppHintsDB(table) : null;
        }
        #endregion

        #region Constructors / Destructor
        public AppHintsDB()
        {
            mApplications = new Hashtable();
        }

        public AppHintsDB(Hashtable applications)
        {
            if (applications == null)
                throw new ArgumentNullException("applications");

            mApplications = applications;
        }
        #endregion

        #region Methods
        public void Save(ISettingsEditor editor)
        {
            editor.SetSetting("AppHints", mApplications);
        }

        public ApplicationSettings GetApplication(string appName)
        {
            return mApplications[appName] == null
                ? null
                : new ApplicationSettings((Hashtable)mApplications[appName]);
        }

        /// <summary>
        /// The order follows Hashtable enumeration, not the order in which applications were added.
        /// </summary>
        public ApplicationSettings[] GetApplications()
        {
            ArrayList temp = new ArrayList();
            
            foreach (Hashtable hash in mApplications.Values)
                temp.Add(new ApplicationSettings(hash));
            
            return (ApplicationSettings[])temp.ToArray(typeof(ApplicationSettings));
        }

        public string[] GetApplicationsName()
        {
            ArrayList temp = new ArrayList(); 

            foreach (string name in mApplications.Keys)
                temp.Add(name);

            return (string[])temp.ToArray(typeof(string));
        }

        /// <summary>
        /// An existing entry with the same name is replaced by an empty table, which discards its
        /// previous hints.
        /// </summary>
        public ApplicationSettings AddApplication(string appName)
        {
            mApplications[appName] = new Hashtable();
            return new ApplicationSettings((Hashtable)mApplications[appName]);
        }

        /// <summary>
        /// Deleting a name that is not present does nothing.
        /// </summary>
        public void DeleteApplication(string appName)
        {
            if (mApplications.ContainsKey(appName))
                mApplications.Remove(appName);
        }
        #endregion
    }
} 
