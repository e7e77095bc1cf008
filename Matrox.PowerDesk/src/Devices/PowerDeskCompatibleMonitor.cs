/*
 * Wraps a display output as a monitor object that reports model, serial number, manufacturer,
 * type, flags and modes read from a MonitorInfo escape structure and its EDID bytes, and that
 * copies per-mode frequency ranges from the Windows registry into a SetMonitorRange escape. The
 * outer sealed class only builds or unpacks the private nested implementation. Its static
 * SetAllMonitorRange walks every compatible display of every adapter and pushes ranges for the
 * monitor on each display's first attached output. Inside the implementation, MonitorInfo and the
 * EDID parser are created lazily and cached per instance, and each interface property first calls
 * Validate, which throws when the underlying output is no longer valid.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Collections;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Devices
{
   /// <summary>
   /// Creates instances that implement the <see cref="IPowerDeskCompatibleMonitor"/> interface.
   /// </summary>
   public sealed class PowerDeskCompatibleMonitor
   {
      #region Constructor(s)
      /// <summary>
      /// The private constructor leaves FromOutput and FromSerializedObject as the only ways to
      /// obtain a monitor object; this class itself is never instantiated.
      /// </summary>
      private PowerDeskCompatibleMonitor() { }

      /// <summary>
      /// Returns a new object that implements the <see cref="IPowerDeskCompatibleMonitor"/> interface.
      /// </summary>
      /// <param name="output">The desired PowerDesk compatible output.</param>
      public static IPowerDeskCompatibleMonitor FromOutput(IOutput output) {
         // The implementation constructor validates the output at once, so a null output throws
         // ArgumentNullException and an invalid one throws ApplicationException before any object
         // is returned.
         return new IPowerDeskCompatibleMonitorImpl(output);
      }

      /// <summary>
      /// Accepts only an object whose runtime type is exactly the nested implementation, such as
      /// one produced by deserializing a value that FromOutput returned; null throws
      /// ArgumentNullException and any other type throws ApplicationException.
      /// </summary>
      public static IPowerDeskCompatibleMonitor FromSerializedObject(Object data) {
         if(data == null) {
            throw new ArgumentNullException("data");
         }

         // An exact type comparison is used rather than an is test, so a subclass or any other
         // implementation of the interface is rejected.
         if(data.GetType().Equals(typeof(IPowerDeskCompatibleMonitorImpl)))
            return (IPowerDeskCompatibleMonitor)data;
         else
            throw new ApplicationException("Unknown serialized type");
      }
      #endregion


      #region Static Methods
      /// <summary>
      /// Sets the monitor's range for all PowerDesk compatible displays
      /// </summary>
      public static void SetAllMonitorRange() {
         // For each compatible display, only the monitor on AttachedOutputs[0] gets its range set;
         // an exception from SetMonitorRange, such as the InvalidOperationException for an output
         // off the desktop, ends the whole loop.
         foreach(IPowerDeskCompatibleAdapter adapter in PowerDeskCompatibleAdapter.All) {
            // get all attached displays
            foreach(IAttachedDisplay display in adapter.AttachedDisplays) {
               // if it's compatible, we continue
               if(PowerDeskCompatibleDisplay.IsCompatible(display)) {
                  IPowerDeskCompatibleDisplay pdCompatibleDisplay = PowerDeskCompatibleDisplay.FromDisplay(display);
                  // getting the monitor of the first attached output
                  IPowerDeskCompatibleMonitor IPPowerDeskCompatibleMonitor = PowerDeskCompatibleMonitor.FromOutput(pdCompatibleDisplay.AttachedOutputs[0]);
                  // Setting the monitor's range
                  IPPowerDeskCompatibleMonitor.SetMonitorRange();
               }
            }
         }
      }

      #endregion


      #region Nested Types

      [Serializable]
      private class IPowerDeskCompatibleMonitorImpl : IPowerDeskCompatibleMonitor
      {
         public override string ToString() {
            return String.Concat(mOutput, " (PowerDesk compatible)");
         }
         /// <summary>
         /// Equality is by output only: two monitor objects, including ones from other
         /// implementations of the interface, are equal when their Output values are equal.
         /// </summary>
         public override bool Equals(Object src) {
            if(src == null || !(src is IPowerDeskCompatibleMonitor))
               return false;

            IPowerDeskCompatibleMonitor target = (IPowerDeskCompatibleMonitor)src;
            // Reading target.Output on an instance of this class runs that instance's Validate, so
            // comparing with an invalid monitor of this type throws ApplicationException instead
            // of returning false.
            return mOutput.Equals(target.Output);
         }

         /// <summary>
         /// Hashes the same output that Equals compares, so equal monitors give equal hash codes.
         /// </summary>
         public override int GetHashCode() {
            return mOutput.GetHashCode();
         }

         #region Constructor(s)
         public IPowerDeskCompatibleMonitorImpl(IOutput output) {
            if(output == null) {
               throw new ArgumentNullException("output");
            }
            mOutput = output; Validate();
         }
         #endregion


         #region Escape Structures Constructors
         /// <summary>
         /// The get property for the escape structure that holds information about the monitor.
         /// </summary>
         private MonitorInfo ThisMonitorInfo {
            // Built on first read from the adapter's display name and the output index, then
            // reused by every later read on this instance.
            get {
               if(mMonitorInfo == null) {
                  mMonitorInfo = new MonitorInfo(mOutput.PowerDeskCompatibleAdapter.SafeDisplay.Name, mOutput.Index);
               }
               return mMonitorInfo;
            }
         }
         /// <summary>
         /// The get property of the EDID parser.
         /// </summary>
         private EdidParser ThisEdidParser {
            // Created on first read from the cached MonitorInfo EDID bytes; each property that
            // uses it checks for a non-empty EDID first, so it is not built for an empty EDID.
            get {
               if(mEdidParser == null) {
                  mEdidParser = new EdidParser((byte[])ThisMonitorInfo.EDID);
               }
               return mEdidParser;
            }
         }
         #endregion

         #region IPowerDeskCompatibleDevice implementation
         /// <summary>
         /// Validity is taken directly from the wrapped output; Validate reaches this explicitly
         /// implemented member through the interface-typed self-reference.
         /// </summary>
         bool IDevice.Valid {
            get { return mOutput.Valid; }
         }

         #endregion

         #region Methods
         /// <summary>
         /// Sets the monitor's range to the PAnDisPlay registry keys for the current display & monitor
         /// </summary>
         void IPowerDeskCompatibleMonitor.SetMonitorRange() {

            // check if the output is attached to the desktop
            if(!mOutput.AttachedToDesktop) {
               // Thrown before any registry access, so a detached output leaves the escape
               // untouched.
               throw new InvalidOperationException("Can only set monitor range for an attached output");
            }

            IAttachedOutput attachedOutput = AttachedOutput.FromOutput(mOutput);

            // checking if it's compatible
            IAttachedMonitor attachedMonitor = AttachedMonitor.FromDisplay(attachedOutput.PowerDeskCompatibleDisplay);

            // The device key is trimmed to start at "System" so the remainder can be opened as a
            // subkey of HKEY_LOCAL_MACHINE; when "System" does not occur, the method returns
            // without reading or setting anything.
            string devicekeypath = attachedMonitor.DeviceKey;
            int systemindex = devicekeypath.IndexOf("System");
            // checking for a '\System' because it might be the '\Control\' in directory, so we should exclude this.
            if(systemindex >= 0) {
               devicekeypath = devicekeypath.Substring(systemindex);

               // get the monitor's range informations from the Windows's registry
               MonitorRange[] ranges = GetWindowsMonitorRangeInformations(devicekeypath);

               // Set the monitor's range informations
               SetMonitorRange SMR = new SetMonitorRange(attachedOutput.PowerDeskCompatibleDisplay.Name);
               // The array holds at least one entry for each resolution subkey under MODES, and is
               // empty when the key or its MODES subkey is missing.
               SMR.MonitorRangeInfo = ranges;
            }
         }
         #endregion

         #region IPowerDeskCompatibleDevice implementation
         /// <summary>
         /// Returns the output this monitor is connected to.
         /// </summary>
         IOutput IPowerDeskCompatibleMonitor.Output {
            get {
               Validate();
               return mOutput;
            }
         }

         string IPowerDeskCompatibleMonitor.Model {
            get {
               Validate();
               // An empty EDID means there is nothing to parse, so the localized unknown string is
               // returned without building the parser; the same string is returned when the parser
               // reports invalid data or an empty model.
               if(ThisMonitorInfo.EDID.Length == 0)
                  return StaticManagers.StringManager.GetString("Generic.Unknown");
               else{
                  if(ThisEdidParser.DataValid && !ThisEdidParser.Model.Equals(String.Empty))
                     return ThisEdidParser.Model;
                  else
                     return StaticManagers.StringManager.GetString("Generic.Unknown");
               }
            }
         }

         string IPowerDeskCompatibleMonitor.SerialNumber {
            get{
               Validate();
               if(ThisMonitorInfo.EDID.Length == 0)
                  return StaticManagers.StringManager.GetString("Generic.Unknown");
               else{
                  if(ThisEdidParser.DataValid && !ThisEdidParser.SerialNumber.Equals(String.Empty))
                     return ThisEdidParser.SerialNumber;
                  else
                     return StaticManagers.StringManager.GetString("Generic.Unknown");
               }
            }
         }

         string IPowerDeskCompatibleMonitor.Manufacturer {
            get{
               Validate();
               if(ThisMonitorInfo.EDID.Length == 0)
                  return StaticManagers.StringManager.GetString("Generic.Unknown");
               else{
                  if(ThisEdidParser.DataValid && !ThisEdidParser.Manufacturer.Equals(String.Empty))
                     return ThisEdidParser.Manufacturer;
                  else
                     return StaticManagers.StringManager.GetString("Generic.Unknown");
               }
            }
         }

         MonitorType IPowerDeskCompatibleMonitor.Type {
            get {
               Validate();
               // Maps the escape's monitor types onto the public enum; any value outside the five
               // listed becomes MonitorType.Unknown, as UNKNOWN itself does.
               switch(ThisMonitorInfo.MonitorType) {
                  case MonitorInfo.KnownMonitorType.UNKNOWN: return MonitorType.Unknown;
                  case MonitorInfo.KnownMonitorType.CRT: return MonitorType.CRT;
                  case MonitorInfo.KnownMonitorType.DirectFlatDigitalPanel: return MonitorType.FlatPanel;
                  case MonitorInfo.KnownMonitorType.DigitalTelevision: return MonitorType.TV;
                  case MonitorInfo.KnownMonitorType.DigitalHighDefinitionTelevision: return MonitorType.HDTV;
                  default: return MonitorType.Unknown;
               }
            }
         }

         bool IPowerDeskCompatibleMonitor.Adjustable {
            get{
               Validate();
               // Builds a fresh MonitorInfo instead of using the cached ThisMonitorInfo, so the
               // flags come from a new structure on every read.
               MonitorInfo monitorinfo = new MonitorInfo(mOutput.PowerDeskCompatibleAdapter.SafeDisplay.Name, mOutput.Index);
               // True only when every bit of the ADJUSTABLE flag is set in MonitorFlags;
               // FeaturesAdjustable below applies the same mask test to FEATUREADJUSTABLE.
               return (((int)MonitorInfo.Properties.ADJUSTABLE & monitorinfo.MonitorFlags) == (int)MonitorInfo.Properties.ADJUSTABLE);
            }
         }

         bool IPowerDeskCompatibleMonitor.FeaturesAdjustable {
            get {
               Validate();
               MonitorInfo monitorinfo = new MonitorInfo(mOutput.PowerDeskCompatibleAdapter.SafeDisplay.Name, mOutput.Index);
               return (((int)MonitorInfo.Properties.FEATUREADJUSTABLE & monitorinfo.MonitorFlags) == (int)MonitorInfo.Properties.FEATUREADJUSTABLE);
            }
         }

         bool IPowerDeskCompatibleMonitor.DDCCompliant {
            get {
               Validate();
               // Compliance is inferred only from whether any EDID bytes were returned; their
               // content is not checked.
               return (ThisMonitorInfo.EDID.Length != 0);
            }
         }

         bool IPowerDeskCompatibleMonitor.GTFCompliant {
            get {
               Validate();
               // The short-circuit order keeps the parser from being created when the EDID is
               // empty, and GtfCompliant is consulted only when the parser reports valid data.
               return (ThisMonitorInfo.EDID.Length != 0 && ThisEdidParser.DataValid && ThisEdidParser.GtfCompliant);
            }
         }

         int IPowerDeskCompatibleMonitor.MonitorID {
            get {
               Validate();
               return ThisMonitorInfo.MonitorID;
            }
         }

         int IPowerDeskCompatibleMonitor.InputIndex {
            get {
               Validate();
               return ThisMonitorInfo.InputIndex;
            }
         }

         Mode IPowerDeskCompatibleMonitor.PreferredMode {
            get {
               Validate();
               MonitorInfo monitorinfo = ThisMonitorInfo;
               Mode mode = new Mode();
               // Copies width, height, pixel depth and refresh rate from the cached structure into
               // a Mode created on each read.
               mode.Size = new Size(monitorinfo.PreferredMode.iDisplayWidth, monitorinfo.PreferredMode.iDisplayHeight);
               mode.PixelDepth = monitorinfo.PreferredMode.iPixelDepth;
               mode.Frequency = monitorinfo.PreferredMode.iRefreshRate;

               return mode;
            }
         }

         Mode[] IPowerDeskCompatibleMonitor.SupportedModes {
            get {
               Validate();
               MonitorInfo monitorinfo = ThisMonitorInfo;
               DisplayMode[] displaymodes = monitorinfo.SupportedModes;
               ArrayList list = new ArrayList();

               Mode mode;
               // One Mode per DisplayMode, in the same order; an empty SupportedModes array yields
               // an empty Mode array.
               foreach(DisplayMode displaymode in displaymodes) {
                  mode = new Mode();
                  mode.Size = new Size(displaymode.iDisplayWidth, displaymode.iDisplayHeight);
                  mode.PixelDepth = displaymode.iPixelDepth;
                  mode.Frequency = displaymode.iRefreshRate;
                  list.Add(mode);
               }
               return (Mode[])list.ToArray(typeof(Mode));
            }
         }
         /// <summary>
         /// Returns this object as an <see cref="IPowerDeskCompatibleMonitor"/> valid object.
         /// </summary>
         private IPowerDeskCompatibleMonitor ThisIPowerDeskCompatibleMonitor {
            // Gives an interface-typed reference to this instance so that explicitly implemented
            // members, such as the Valid property used by Validate, can be called.
            get {
               return this;
            }
         }
         #endregion

         #region Private Method
         /// <summary>
         /// Reads HKLM\path\MODES, where each subkey name is "width,height" and each string value
         /// holds "horizontal,vertical" frequencies, each either a single number or a "min-max"
         /// pair; returns one MonitorRange per non-empty value, or one range with only the size
         /// when a mode has none. For example, subkey "1024,768" with value "30.5-95.7,50-120"
         /// yields width 1024, height 768, horizontal 30 to 96 and vertical 50 to 120.
         /// </summary>
         private MonitorRange[] GetWindowsMonitorRangeInformations(string path) {
            ArrayList rangeList = new ArrayList();
            using(RegistryKey regKey = Registry.LocalMachine.OpenSubKey(path))
            if(regKey != null) {
               using(RegistryKey modes = regKey.OpenSubKey("MODES"))
               if(modes != null) {
                  foreach(string ResolutionStr in modes.GetSubKeyNames()) {
                     String[] NumberStr = ResolutionStr.Split(',');
                     int iWidth = Convert.ToInt32(NumberStr[0]);
                     int iHeight = Convert.ToInt32(NumberStr[1]);
                     // Remembered so that, after the values are read, the code can tell whether
                     // this mode added any range.
                     int rangeCountBefore = rangeList.Count;

                     using(RegistryKey regKeyOfRes = modes.OpenSubKey(ResolutionStr))
                     if(regKeyOfRes != null) {
                        foreach(string valueEntry in regKeyOfRes.GetValueNames()) {
                           object keyObjValue = regKeyOfRes.GetValue(valueEntry);
                           // Values that are null or empty strings are skipped and add no range.
                           if(keyObjValue != null && ((string)keyObjValue).Length > 0) {
                              // convert to string
                              string keyValue = (string)keyObjValue;
                              MonitorRange range = new MonitorRange();
                              range.iWidth = iWidth;
                              range.iHeight = iHeight;

                              // The field before the comma is the horizontal frequency and the
                              // field after it the vertical one.
                              String[] tempValue = keyValue.Split(',');
                              if(tempValue[0] != null) {
                                 // if the min or max is an entry separate by '-', split it for min and max
                                 if(tempValue[0].IndexOf('-') != -1) {
                                    // get minimum horizontal frequency
                                    String[] valueEntryHD = tempValue[0].Split('-');
                                    // Lower bounds are rounded down and upper bounds rounded up to
                                    // the next integer, so the integer range covers the fractional
                                    // one: "30.5-95.7" becomes 30 to 96.
                                    decimal minValue = ConvertToDecimal(valueEntryHD[0]);
                                    range.iMinHoriFreq = Convert.ToInt32(Math.Floor(minValue));
                                    // get maximum horizontal frequency.
                                    decimal maxValue = ConvertToDecimal(valueEntryHD[1]);
                                    range.iMaxHoriFreq = Convert.ToInt32(Math.Truncate(maxValue));
                                    // if the value is not a integer, we have to add the integer part of the maximum frequency
                                    if(Math.Truncate(maxValue) != maxValue)
                                       range.iMaxHoriFreq += 1;
                                 } else {
                                    // return the minimum horizontal frequency
                                    decimal minValue = ConvertToDecimal(tempValue[0]);
                                    // A single number is used as both bounds, so "59.94" gives a
                                    // minimum of 59 and a maximum of 60, while "60" gives 60 to
                                    // 60.
                                    range.iMinHoriFreq = Convert.ToInt32(Math.Floor(minValue));
                                    // return the maximum horizontal frequency.
                                    decimal maxValue = ConvertToDecimal(tempValue[0]);
                                    range.iMaxHoriFreq = Convert.ToInt32(Math.Truncate(maxValue));
                                    // if the value is not a integer, we have to add the integer part of the maximum frequency
                                    if(Math.Truncate(maxValue) != maxValue)
                                       range.iMaxHoriFreq += 1;
                                 }
                              }
                              if(tempValue[1] != null) {
                                 // if the minimum or maximum is an entry separate by '-', split it for the minimum and the maximum.
                                 if(tempValue[1].IndexOf('-') != -1) {
                                    // get minimum vertical frequency
                                    String[] valueEntryVD = tempValue[1].Split('-');
                                    decimal minValue = ConvertToDecimal(valueEntryVD[0]);
                                    // The vertical field is rounded like the horizontal one:
                                    // minimum down, maximum up when it has a fraction.
                                    range.iMinVertiFreq = Convert.ToInt32(Math.Floor(minValue));
                                    // get maximum vertical frequency.
                                    decimal maxValue = ConvertToDecimal(valueEntryVD[1]);
                                    range.iMaxVertiFreq = Convert.ToInt32(Math.Truncate(maxValue));
                                    // if the value is not a integer, we have to add the integer part of the maximum frequency
                                    if(Math.Truncate(maxValue) != maxValue)
                                       range.iMaxVertiFreq += 1;
                                 } else {
                                    // return the minimum vertical frequency
                                    decimal minValue = ConvertToDecimal(tempValue[1]);
                                    range.iMinVertiFreq = Convert.ToInt32(Math.Floor(minValue));
                                    // return the maximum vertical frequency.
                                    decimal maxValue = ConvertToDecimal(tempValue[1]);
                                    range.iMaxVertiFreq = Convert.ToInt32(Math.Truncate(maxValue));
                                    // if the value is not a integer, we have to add the integer part of the maximum frequency                                    
                                    if(Math.Truncate(maxValue) != maxValue)
                                       range.iMaxVertiFreq += 1;
                                 }
                              }
                              rangeList.Add(range);
                           }
                        }
                        regKeyOfRes.Close();
                     }

                     // if there is no "range entry" for this mode in the registry, we set the default parameter.
                     if(rangeList.Count == rangeCountBefore) {
                        // A mode with no usable value entries still gets one range carrying only
                        // its width and height, so every resolution subkey is represented in the
                        // result.
                        MonitorRange range = new MonitorRange();
                        range.iWidth = iWidth;
                        range.iHeight = iHeight;
                        rangeList.Add(range);
                     }
                  }
                  modes.Close();
               }
               regKey.Close();
            }
            // ToArray with the element type produces a typed MonitorRange array; it is empty when
            // no mode subkeys were found.
            return (MonitorRange[])rangeList.ToArray(typeof(MonitorRange));
         }

         ///<summary>
         /// Checks if the instance is valid. Throws an exception if not valid.
         /// </summary>
         private void Validate() {
            // Throws ApplicationException carrying this monitor's ToString text, the output
            // followed by " (PowerDesk compatible)", when the wrapped output is no longer valid.
            if(!ThisIPowerDeskCompatibleMonitor.Valid) {
               throw new ApplicationException("Invalid monitor: " + this);
            }
         }

         /// <summary>
         /// Builds the decimal from the integer and fractional digits: "59.94" splits into 59 and
         /// 94, and 94 divided by 10 to the power 2 gives 0.94, so the result is 59.94. A string
         /// without a dot is converted directly.
         /// </summary>
         private decimal ConvertToDecimal(String number) {
            decimal decNumber = new decimal(0);
            if(number.IndexOf('.') != -1) {
               String[] tempvalue = number.Split('.');
               int len = tempvalue[1].Length;
               decNumber = Convert.ToDecimal(tempvalue[0]);
               // Dividing by 10 raised to the digit count keeps leading zeros in the fraction
               // significant, so "12.05" gives 12 plus 5 / 100.
               decNumber += Convert.ToDecimal(tempvalue[1]) / (decimal)Math.Pow(10, len);
            } else
               decNumber = Convert.ToDecimal(number);

            return decNumber;
         }
         #endregion


         #region Variables
         /// <summary>
         /// The output this monitor describes; set once in the constructor and used for validity,
         /// equality, hashing and to address the escapes.
         /// </summary>
         private IOutput mOutput;
         /// <summary>
         /// Cached lazily by ThisEdidParser; null until a property needs parsed EDID fields.
         /// </summary>
         private EdidParser mEdidParser;
         /// <summary>
         /// Cached lazily by ThisMonitorInfo; Adjustable and FeaturesAdjustable do not use this
         /// cache.
         /// </summary>
         private MonitorInfo mMonitorInfo;
         #endregion
      }
      #endregion
   }
}
