using System;
using System.Drawing;
using Microsoft.Win32;
using System.Text.RegularExpressions;

using Matrox.PowerDesk;
using Matrox.PowerDesk.Devices;
namespace Matrox.PowerDesk
{
	/// <summary>
	/// DisplayLayout class used to get informations like cells size, desktop size...
	/// </summary>
	public class DisplayLayout : Matrox.PowerDesk.Devices.IDevice
	{
		/// <summary>
		/// LayoutType enum used to specify the user's layout
		/// </summary>
		public enum LayoutType { Default=0, Auto=1, Custom=2}

		private const string sDisplaySettingsPath	= "Software\\Matrox\\Display Settings";
		private const string sLayoutType			= "LayoutType";
		private const string sWidth					= "Width";
		private const string sHeight				= "Height";
		private const string sAutoMode				= "AutoModes";

		private int mDefaultCellWidth			= 1;
		private int mDefaultCellHeight			= 1;
		private int mAutoCellWidth				= 1;
		private int mAutoCellHeight				= 1;
		private int mCustomCellWidth			= 1;
		private int mCustomCellHeight			= 1;
		private LayoutType m_eCurrentLayout;

		private string mRegistryDisplayPath;
		private IAttachedDisplay mAttDisplay;

		/// <summary>
		/// Constructor of DisplayLayout
		/// </summary>
		/// <param name="rAttachedDisplay">Display for which the layout is computed</param>
		public DisplayLayout(IAttachedDisplay rAttachedDisplay)
		{
			mAttDisplay			= rAttachedDisplay;
			// Each desktop has its own registry key, indexed by its desktop index.
			mRegistryDisplayPath = sDisplaySettingsPath + "\\" + mAttDisplay.DesktopIndex;
			Update();
		}

		/// <summary>
		/// Apply the current state in the registry under the selected display
		/// </summary>
		public void Apply()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(mRegistryDisplayPath, true);
			if(key == null)
				Registry.CurrentUser.CreateSubKey(mRegistryDisplayPath).Close();
			else
				key.Close();
			key = Registry.CurrentUser.OpenSubKey(mRegistryDisplayPath, true);
			key.SetValue(sLayoutType , (int)m_eCurrentLayout);
			// Only the custom size is stored; the default and automatic sizes are always
			// recomputed.
			key.SetValue(sWidth, mCustomCellWidth);
			key.SetValue(sHeight, mCustomCellHeight);
			key.Close();
		}

		/// <summary>
		/// Indicate if the current multi cell layout is valid
		/// </summary>
		/// <returns>True if it's a valid multicell layout</returns>
		public bool IsMultiCell()
		{
			if((CurrentCellWidth > 1) || (CurrentCellHeight > 1))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Return the name of the associated display
		/// </summary>
		public override string ToString()
		{
			return mAttDisplay.ToString();
		}

		/// <summary>
		/// Indicate if the current setting are valid
		/// </summary>
		/// <returns>True if the settings are valid, false otherwise</returns>
		public bool Valid
		{
			get
			{
				// True only if both dimensions are positive, so CellWidthInPixel and
				// CellHeightInPixel never divide by zero.
				if((CurrentCellWidth>0) && (CurrentCellHeight>0))
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Return the current user's layout for this display
		/// </summary>
		public LayoutType DisplayLayoutType
		{
			get { return m_eCurrentLayout; }
			set { m_eCurrentLayout=value; }
		}

		/// <summary>
		/// Default cell width of the display surface
		/// </summary>
		public int DefaultCellWidth
		{
			get { return mDefaultCellWidth; }
			set { mDefaultCellWidth = value; }
		}

		/// <summary>
		/// Default cell height of the display surface
		/// </summary>
		public int DefaultCellHeight
		{
			get { return mDefaultCellHeight; }
			set { mDefaultCellHeight = value; }
		}

		/// <summary>
		/// Automatic cell width of the display surface
		/// </summary>
		public int AutoCellWidth
		{
			get { return mAutoCellWidth; }
			set { mAutoCellWidth = value; }
		}

		/// <summary>
		/// Automatic cell height of the display surface
		/// </summary>
		public int AutoCellHeight
		{
			get { return mAutoCellHeight; }
			set { mAutoCellHeight = value; }
		}		


		/// <summary>
		/// Custom cell width of the display surface
		/// </summary>
		public int CustomCellWidth
		{
			get { return mCustomCellWidth; }
			set { mCustomCellWidth=value; }
		}

		/// <summary>
		/// Custom cell height of the display surface
		/// </summary>
		public int CustomCellHeight
		{
			get { return mCustomCellHeight; }
			set { mCustomCellHeight=value; }
		}

		/// <summary>
		/// Width resolution used by display device
		/// </summary>
		public int DisplayWidthResolution
		{
			get { return mAttDisplay.Area.Width; }
		}

		/// <summary>
		/// Height resolution used by display device
		/// </summary>
		public int DisplayHeightResolution
		{
			get { return mAttDisplay.Area.Height; }
		}

		/// <summary>
		/// Cell width resolution used by display device
		/// </summary>
		public int CellWidthInPixel
		{
			// e.g. 3840 pixels wide with 3 cells gives 1280 per cell.
			get { return DisplayWidthResolution/CurrentCellWidth; }
		}

		/// <summary>
		/// Cell height resolution used by display device
		/// </summary>
		public int CellHeightInPixel
		{
			get { return DisplayHeightResolution/CurrentCellHeight; }
		}

		/// <summary>
		/// Current cell width depending on user's layout
		/// </summary>
		public int CurrentCellWidth
		{
			get 
			{ 
				int iCurrentCellWidth = mDefaultCellWidth;
				switch (m_eCurrentLayout)
				{		
					case LayoutType.Default:
						iCurrentCellWidth = mDefaultCellWidth;
						break;
					case LayoutType.Custom:
						iCurrentCellWidth = mCustomCellWidth;
						break;
					case LayoutType.Auto:
						iCurrentCellWidth = mAutoCellWidth;
						break;
				}
				return iCurrentCellWidth;
			}
		}
		/// <summary>
		/// Current cell height depending on user's layout
		/// </summary>
		public int CurrentCellHeight
		{
			get
			{
				int iCurrentCellHeight = mDefaultCellHeight;
				switch (m_eCurrentLayout)
				{		
					case LayoutType.Default:
						iCurrentCellHeight = mDefaultCellHeight;
						break;
					case LayoutType.Custom:
						iCurrentCellHeight = mCustomCellHeight;
						break;
					case LayoutType.Auto:
						iCurrentCellHeight = mAutoCellHeight;
						break;
				}
				return iCurrentCellHeight; 
			}
		}

		/// <summary>
		/// Associated display
		/// </summary>
		public IAttachedDisplay AttachedDisplay
		{
			get 
			{ 
				return mAttDisplay;
			}
		}

		/// <summary>
		/// Required this class to update layout setting
		/// </summary>
		private void Update()
		{
			// Get the current setting and update the layout
			UpdateLayoutType();
			UpdateDefaultLayout();
			UpdateCustomLayout();
			// Runs last and keeps the earlier auto values when no AutoModes entry fits.
			UpdateAutoLayout();
		}

		/// <summary>
		/// Update the current layout type from the registry
		/// </summary>
		private void UpdateLayoutType()
		{
			//Default value
			m_eCurrentLayout = LayoutType.Default;

			RegistryKey key = GetKey(mRegistryDisplayPath);
			if (key != null)
			{
				try
				{
					object objValue = key.GetValue(sLayoutType);
					if (objValue != null)
						m_eCurrentLayout = (LayoutType)objValue;
				}
				catch(InvalidCastException ex)
				{
					Log.WriteException(ex);
					m_eCurrentLayout = LayoutType.Default;
				}
				finally
				{
					key.Close();
				}
			}
		}

		/// <summary>
		/// Update the default layout information (not in the registry)
		/// </summary>
		private void UpdateDefaultLayout()
		{
			//Default value
			mDefaultCellWidth = 1;
			mDefaultCellHeight = 1;

			if (PowerDeskCompatibleDisplay.IsCompatible(mAttDisplay))
			{
				IPowerDeskCompatibleDisplay pDisplay = PowerDeskCompatibleDisplay.FromDisplay(mAttDisplay);
				IPowerDeskCompatibleAdapterSettings pSetting = PowerDeskCompatibleAdapterSettings.FromAdapter(pDisplay.PowerDeskCompatibleAdapter);
			
				// Uses the first layout of the adapter setup as the default.
				mDefaultCellWidth = pSetting.DisplaySetup.oLayouts[0].iWidth;
				mDefaultCellHeight = pSetting.DisplaySetup.oLayouts[0].iHeight;
			}
		}

		/// <summary>
		/// Update the custom layout information from the registry
		/// </summary>
		private void UpdateCustomLayout()
		{
			//Default value
			mCustomCellWidth = 1;
			mCustomCellHeight = 1;

			RegistryKey key = GetKey(mRegistryDisplayPath);
			if (key != null)
			{
				try
				{
					Object objValue;
					objValue = key.GetValue(sWidth);
					if (objValue != null)
						mCustomCellWidth = (int)objValue;
					objValue = key.GetValue(sHeight);
					if (objValue != null)
						mCustomCellHeight = (int)objValue;
				}
				catch(InvalidCastException ex)
				{
					Log.WriteException(ex);
					mCustomCellWidth = 1;
					mCustomCellHeight = 1;
				}
				finally
				{
					key.Close();
				}
			}
		}

		/// <summary>
		/// Update the automatic layout information (not saved in the registry)
		/// </summary>
		private void UpdateAutoLayout()
		{
			// See if AutoModes key exist under user current HKCU
			RegistryKey key = Registry.CurrentUser.OpenSubKey(sDisplaySettingsPath+"\\"+sAutoMode);
			bool bComputed = ComputeAutomaticLayout(key);
			if (key != null)
				key.Close();
			// See if we need to look at the HKey current machine to see if we can interprate the picture drawn to the surface
			if(bComputed == false)
			{
				// Seek into the HKEY local machine
				key = Registry.LocalMachine.OpenSubKey(sDisplaySettingsPath+"\\"+sAutoMode);
				// The machine key is only read when the user key is missing or has no matching
				// mode.
				ComputeAutomaticLayout(key);
				if (key != null)
					key.Close();
			}
		}

		/// <summary>
		/// Compute the automatic layout from a given registryKey (usualy AutoModes key)
		/// </summary>
		/// <param name="registryKey">Key containing the AutoModes</param>
		/// <returns>True if the layout has been computed</returns>
		private bool ComputeAutomaticLayout(RegistryKey registryKey)
		{
			if (registryKey == null)
				return false;

			//Get all AutoModes key names
			String[] aModes = registryKey.GetValueNames();

			//Search if one of the AutoModes match the current display setting
			foreach (String modeValue in aModes)
			{
				// Look for string value in form of "X,Y" where X and Y are integer number.
				Regex regex = new Regex(@"(?<Width>[0-9]{3,5}),(?<Height>[0-9]{3,5})", RegexOptions.Compiled);
				// A value name that does not match is skipped.
				int width = 1;
				int height = 1;
				if (regex.IsMatch(modeValue))
				{
					// Only the first "width,height" pair in the name is used, with 3 to 5 digits
					// each.
					width = Convert.ToInt32(regex.Match(modeValue).Result("${Width}"));
					height = Convert.ToInt32(regex.Match(modeValue).Result("${Height}"));
				}
				else
					continue;

				//Get the monitor resolution
				Rectangle rectResolution = mAttDisplay.Area;

				//Divide by the mode resolution to get the cell number
				double dCalculatedWidth = (double)rectResolution.Width / (double)width;
				// e.g. 3840x1024 against "1280,1024" gives 3 by 1 cells.
				double dCalculatedHeight = (double)rectResolution.Height / (double)height;

				//Make sure that number are dividable
				bool bValidCalculatedWidth = (dCalculatedWidth == Math.Floor(dCalculatedWidth));
				bool bValidCalculatedHeight = (dCalculatedHeight == Math.Floor(dCalculatedHeight));

				//Use the first mode that divides the display evenly
				if(bValidCalculatedWidth)
				{
					if(bValidCalculatedHeight)
					{
						mAutoCellWidth = (int)dCalculatedWidth;
						mAutoCellHeight = (int)dCalculatedHeight;
						// Value names are taken in the order the registry returns them, and the
						// first one that divides evenly wins.
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Get a specific key that are compatible with write operation into the 
		/// registry. Also, check if the preferences overwrite the machine configuration.
		/// </summary>
		/// <param name="keyPath">Path to the key</param>
		/// <returns>A RegistryKey that match the keyPath</returns>
		private RegistryKey GetKey(string keyPath)
		{
			// Opened read-only; a value under the user key hides the machine key entirely.
			RegistryKey pKey = Registry.CurrentUser.OpenSubKey(keyPath);
			//If the subkey doesn't exist in the user environement, try the local machine one
			if (pKey == null)
				pKey = Registry.LocalMachine.OpenSubKey(keyPath);

			return pKey;
		}
	}
}
