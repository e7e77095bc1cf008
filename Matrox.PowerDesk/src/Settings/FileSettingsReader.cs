/*
 * Keeps settings in one in-memory Hashtable that is loaded from a BinaryFormatter file when the
 * object is built. The reader never reads the file again, so later changes on disk are not seen.
 * The editor writes the whole table back after every change and then raises the settings-changed
 * notification. A missing or unreadable file yields an empty table, and read errors are logged.
 * Per-instance lookups ignore the instance, so each name has one shared value.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;


namespace Matrox.PowerDesk.Settings
{
using Matrox.PowerDesk.Win32Wrapper;

public class FileSettingsReader : MarshalByRefObject, ISettingsReader
{
    /// <summary>
    /// Leaves the table and file name unset; the editor's constructor fills both itself.
    /// </summary>
    protected FileSettingsReader()
    {}

	public FileSettingsReader(string fileName)
	{
		mFileName = fileName;
		if (File.Exists (fileName))
		{
			FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			BinaryFormatter formatter =	new	BinaryFormatter();
			try
			{
				mHash = (Hashtable)	formatter.Deserialize(fs);
			}
			catch (Exception e)
			{
				Log.WriteException(e);
				mHash = new Hashtable();
			}
			finally
			{
				fs.Close();
			}
		}
		else
		{
			mHash =	new	Hashtable();
		}
	}

    
	public virtual object GetSetting(string name)
	{ return mHash[name]; }
	
	public virtual object GetSetting(string name, object defaultValue)
	{
		// A stored null and a missing key both fall back to the default.
		object	obj = GetSetting(name);
		if (obj	== null) obj = defaultValue;
		return obj;
	}
    
    public virtual object GetSettingEx(string name, object instance)
    { return GetSetting(name); }
	
	public virtual object GetSettingEx(string name, object instance, object defaultValue)
	{ return GetSetting(name, defaultValue); }

    public virtual string[] GetSettingNames(string startsWith)
    {
        ArrayList ret = new ArrayList();

        foreach (string key in mHash.Keys)
        {
            // This is a culture-sensitive prefix match, and an empty prefix returns every key.
            if (key.StartsWith(startsWith))
            {
                ret.Add(key);
            }
        }
        return (string []) ret.ToArray(typeof(string));
    }

    protected Hashtable mHash;
    protected string mFileName;
}

public class FileSettingsEditor : FileSettingsReader, ISettingsEditor
{
	public FileSettingsEditor(string fileName)
	{
		mFileName = fileName;
		if (File.Exists(fileName))
		{
			FileStream fs = new FileStream(fileName, FileMode.Open);
			BinaryFormatter formatter =	new	BinaryFormatter();
			try
			{
				mHash = (Hashtable) formatter.Deserialize(fs);
			}
			catch (Exception e)
			{
				Log.WriteException(e);
				mHash = new Hashtable();
			}
			finally
			{
				fs.Close();
			}
		}
		else
		{
			mHash =	new	Hashtable();
		}
	}

	private void Save()
	{
        // If the file is missing and cannot be created, the change stays in memory only and no
        // notification is raised.
        if (!File.Exists(mFileName) && !Win32Kernel.CreateAccessibleFile(mFileName))
            return;

		FileStream fs = new FileStream(mFileName, FileMode.Open);
		BinaryFormatter formatter = new	BinaryFormatter();
		formatter.Serialize(fs,	mHash);
		fs.Flush();
		fs.Close();
        
        SettingsEvents.NotifySettingsChanged(this);

	}
	
	public virtual void SetSetting(string name,	object value)
	{
		mHash[name]	= value;
		Save();
	}
    
    public virtual void SetSettingEx(string name, object instance, object value)
    { SetSetting(name, value); }

	public virtual void DeleteSetting(string name)
	{
		mHash.Remove(name);
		Save();
        SettingsEvents.NotifySettingsChanged(this);
	}

	public virtual void DeleteSettings(string startsWith)
	{
        // Names are collected into an array first, so removing entries does not disturb the
        // Hashtable enumeration.
        foreach (string key in GetSettingNames(startsWith))
        {
			this.DeleteSetting(key);
        }
    }
	
	public virtual void DeleteAll()
	{
        mHash.Clear();
		Save();
    }
}}
