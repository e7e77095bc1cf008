/*
 * Stores settings as values under one registry subkey, opening and closing the key on every call.
 * Writes store bool as a one-byte binary value, strings and ints as native registry types, and any
 * other object as BinaryFormatter bytes. Reads reverse this, treating every one-byte binary value
 * as bool. Per-instance settings live in numbered pairs: name.Instance.Descriptor.N holds the
 * instance object and name.Instance.Data.N holds its value. Every editor write or delete raises
 * the settings-changed notification.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;

using Microsoft.Win32;

using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Settings
{
/// <summary>
/// Subkey paths, relative to the base key, of the current and default settings.
/// </summary>
internal class SettingsRegLocations
{
    public const string Current = @"Software\Matrox\PowerDesk\Version8\" +
                                  @"CurrentSettings";
    public const string Default = @"Software\Matrox\PowerDesk\Version8\" +
                                  @"DefaultSettings";
}

public class RegistrySettingsReader : MarshalByRefObject, ISettingsReader
{
    /// <summary>
    /// Placed between a setting name and an index to form the names of instance-pair values, e.g.
    /// Foo.Instance.Data.0.
    /// </summary>
    protected const string DescriptorToken = ".Instance.Descriptor.";
    protected const string DataToken = ".Instance.Data.";
	
	public RegistrySettingsReader(RegistryKey baseKey, string subKeyPath)
	{
		mBaseKey = baseKey;
		mSubKeyPath = subKeyPath;
	}
	
    public virtual object GetSetting(string name)
	{
		RegistryKey rk = mBaseKey.OpenSubKey(mSubKeyPath);
		object	obj = null;
		if (rk != null)
		{
			obj	= rk.GetValue(name);
			if (obj != null && obj is byte[])
			{
				byte[] bytes = obj as byte[];
				// A single byte is always read back as bool, 0 as false and any other value as
				// true; serialized objects are longer than one byte.
				if (bytes.Length == 1)
				{
					if (bytes[0] == 0)
						obj = false;
					else
						obj = true;
				}
				else
				{
                    try
                    {
				        MemoryStream memStream = new MemoryStream((byte[]) obj);
				        BinaryFormatter formatter =	new	BinaryFormatter();
				        obj	= formatter.Deserialize(memStream);
                    }
                    catch (TypeLoadException e)
                    {
                        Log.WriteException(e);
                        // We must return null
                        obj = null;
                    }
                    catch (Exception e)
                    {
                        Log.WriteException(e);
                    }
				}
			}
			rk.Close();
		}
		return obj;		
	}

	public virtual object GetSetting(string name, object defaultValue)
	{
		object val = this.GetSetting(name);
		if (val == null) val = defaultValue;
		return val;
	}

	public virtual object GetSettingEx(string name, object instance)
    { 
        if (instance == null) return GetSetting(name);

		object	obj = null;
		RegistryKey key = mBaseKey.OpenSubKey(mSubKeyPath);

        if (key == null)
            return null;

        int i;
        // Indices are probed from 0 upward and the scan stops at the first missing descriptor, so
        // an entry after a gap is not found. Matching uses the stored descriptor's Equals against
        // the instance.
        for (i = 0;;i++)
        {
            string settingsName = name + DescriptorToken + i;
            object tmp = GetSetting(settingsName);
            if (tmp == null) 
                break;

            if (tmp.Equals(instance))
            {
				obj = GetSetting(name + DataToken + i);
                break;
            }
        }
		key.Close();
        return obj;
    }

	public virtual object GetSettingEx(string name, object instance, object defaultValue)
    {
        object obj = GetSettingEx(name, instance);

        if (obj == null) obj = defaultValue;

        return obj;
    }

	protected virtual string[] GetSettingNames(string startsWith)
	{
		RegistryKey key = mBaseKey.OpenSubKey(mSubKeyPath);
        ArrayList retList = new ArrayList();
		if (key != null)
		{
			string[] keynames = key.GetValueNames();
			foreach (string name in keynames)
            {
                // Instance-pair values are left out, so a name stored only per instance is never
                // listed and DeleteSettings does not reach it.
                if (name.StartsWith(startsWith) && name.IndexOf(DescriptorToken) == -1 && name.IndexOf(DataToken) == -1)
                {
                    retList.Add(name);
                }
            }
			key.Close();
		}
        return (string[]) retList.ToArray(typeof(string));
	}

    protected RegistryKey	mBaseKey;
    protected string		mSubKeyPath = "";
}

public class RegistrySettingsEditor : RegistrySettingsReader, ISettingsEditor
{
    public RegistrySettingsEditor(RegistryKey baseKey, string subKeyPath) 
        : base(baseKey, subKeyPath)
    {}

	public virtual void SetSetting(string name,	object value)
	{
		// CreateSubKey creates the path if needed. A null value writes nothing but still raises
		// the notification.
		RegistryKey rk = mBaseKey.CreateSubKey(mSubKeyPath);
		if (rk != null)
		{
			try
			{
				if (value != null)
				{
					if (value is bool) 
					{
						byte[] val = new byte[1];
						if ((bool)value) val[0] = 1;
						else		val[0] = 0;
						rk.SetValue(name, val);
					} 
					else if (value is string || value is int)
					{
						rk.SetValue(name, value);
					}
					else
					{
						// A non-serializable object makes Serialize throw. The key is still closed
						// and the notification still raised before the exception leaves.
						BinaryFormatter formatter = new BinaryFormatter();
						MemoryStream memStream = new MemoryStream();
						formatter.Serialize(memStream, value);
						rk.SetValue(name, memStream.GetBuffer());
					}
				}
			}
			finally
			{
				rk.Close();
                SettingsEvents.NotifySettingsChanged(this);
			}
		}
	}

    public virtual void SetSettingEx(string name, object instance, object value)
    { 
        if (instance == null)
        {
            this.SetSetting(name, value);
            return;
        }

		RegistryKey rk = mBaseKey.CreateSubKey(mSubKeyPath);
		if (rk != null)
		{
			try
			{
        		int i = 0;
				// Reuses the index of a descriptor equal to the instance. Otherwise i ends one
				// past the highest index seen; for example, existing indices 0 and 2 with no match
				// give 3. A non-numeric suffix makes Convert.ToInt32 throw.
				foreach (string keyValue in rk.GetValueNames())
				{
					if (keyValue.StartsWith(name + DescriptorToken))
					{
						int index = Convert.ToInt32(keyValue.Substring(name.Length + DescriptorToken.Length));

						if (instance.Equals(GetSetting(name + DescriptorToken + index)))
						{
							i = index;
							break;
						}
						else if (index >= i)
						{
							i = index + 1;
						}
					}
				}
                // Each SetSetting call opens its own key and notifies, so one SetSettingEx call
                // raises three notifications.
                SetSetting(name + DescriptorToken + i, instance);
                SetSetting(name + DataToken + i, value);
			}
			finally
			{
				rk.Close();
                SettingsEvents.NotifySettingsChanged(this);
			}
		}
    }

	public virtual void DeleteSetting(string name)
	{
		RegistryKey rk = mBaseKey.OpenSubKey(mSubKeyPath, true);
		if (rk != null)
		{
		// Missing values are ignored. The base value and all its instance pairs are removed, and
		// GetValueNames returns a copy of the names, so deleting inside the loop does not disturb
		// it.
		rk.DeleteValue(name, false);

        foreach (string keyValue in rk.GetValueNames())
        {
            string descriptorName = name + DescriptorToken;
            string dataName = name + DataToken;
            if (keyValue.StartsWith(descriptorName) || keyValue.StartsWith(dataName))
            {
				rk.DeleteValue(keyValue, false);
            }
        }

			rk.Close();
            SettingsEvents.NotifySettingsChanged(this);
		}
	}

	public virtual void DeleteSettings(string startsWith)
	{
        foreach (string key in GetSettingNames(startsWith))
        {
			this.DeleteSetting(key);
        }
    }

    public virtual void DeleteAll()
    {
        try
        {
            RegistryKey rk = mBaseKey.OpenSubKey(mSubKeyPath);

			// If the settings key is in the registry, it is deleted
			// together with all its subkeys.
			if (rk != null)
			{

				// The handle is closed before the whole tree is deleted. Failures are logged and
				// swallowed, and the notification is sent either way.
				rk.Close();
				mBaseKey.DeleteSubKeyTree(mSubKeyPath);
				
			}
		}
		catch (Exception e)
		{
			Log.WriteException(e);
		}
		finally
		{
            SettingsEvents.NotifySettingsChanged(this);
		}
	}
}
}
