/*
 * Wraps one application's hint settings in a Hashtable keyed by upper-case names, with typed
 * properties that return a fallback when a key is absent. FromReader takes that table from an
 * ISettingsReader under "AppHints", and Save hands the same live table to an ISettingsEditor, so
 * reading, editing through properties and saving all act on one shared object. Enum settings are
 * kept as plain ints, strings as strings and the enabled flag as a bool. Rtf turns the settings
 * that differ from Default into a formatted tooltip summary, using localized strings and the
 * capabilities reported for a display. Update replaces this instance's entries with another
 * instance's entries.
 */
namespace Matrox.PowerDesk.AppHints
{

	using System;
	using System.Collections;
    using System.Windows.Forms;
    using System.Drawing;

    using Matrox.PowerDesk.Escapes;
	using Matrox.PowerDesk.Settings;


    /// <summary>
    /// Holds and saves application-specific settings.
    /// </summary>
	public class ApplicationSettings 
    { 
        /// <summary>
        /// The reader must return a Hashtable under "AppHints"; a missing entry makes the
        /// constructor throw ArgumentNullException, and any other type fails the cast.
        /// </summary>
        public static ApplicationSettings FromReader (ISettingsReader reader)
        {
            // Get the applications settings as a Hashtable
            Hashtable settings  = (Hashtable)reader.GetSetting ("AppHints");

            // Whatever the reader returned is wrapped as it is, so a null result and a
            // non-Hashtable result both fail here before any property can be used.
            return new ApplicationSettings (settings);
        }
        
        /// <summary>
        /// With an empty table every getter returns its fallback: empty strings, the Default enum
        /// members, true for Enabled and Cad for ApplicationType, so Rtf then yields no visible
        /// sections.
        /// </summary>
        public ApplicationSettings ()
        {
            // A fresh table belongs to this instance alone until Save hands it to an editor.
            mSettings   = new Hashtable ();
        }

        /// <summary>
        /// The table is kept by reference rather than copied, so later property writes change the
        /// caller's Hashtable too.
        /// </summary>
        public ApplicationSettings (Hashtable settings)
        {
            // Rejecting null here means mSettings is never null afterwards, so no getter, setter,
            // Update or Save has to check it.
            if (settings == null)
            {
                throw new ArgumentNullException ("settings");
            }

            mSettings   = settings;
        }

        /// <summary>
        /// Like the other string properties, PathName reads an absent key as the empty string. A
        /// stored value of any other type makes the cast throw InvalidCastException.
        /// </summary>
        public string PathName
        {
            get
            {
                if (!mSettings.Contains ("PATHNAME"))
                {
                    // The fallback is the empty string, not null, so callers can show it directly
                    // unless a null was stored under the key.
                    return "";
                }

                return (string)mSettings ["PATHNAME"];            
            }

            set
            {
                // Hashtable accepts null values, so assigning null keeps the key present and the
                // getter then returns null instead of the empty fallback.
                mSettings ["PATHNAME"]  = value;
            }
        }

        /// <summary>
        /// Enum settings are stored as int and cast back when read; a key that is absent gives the
        /// enum's Default, which Rtf then leaves out.
        /// </summary>
        public GigacolorMode GigacolorMode
        {
            get
            {
                if (!mSettings.Contains ("GIGACOLOR"))
                {
                    return GigacolorMode.Default;
                }

                // The unboxing cast works for an int written by the setter; a boxed value of
                // another numeric type in the table, such as one supplied by the reader, makes
                // this cast throw.
                return (GigacolorMode)mSettings ["GIGACOLOR"];            
            }

            set
            {
                // Storing (int)value keeps only plain ints in the table, so the editor in Save
                // receives no enum types. An int with no named member is still stored, read back
                // as an unnamed enum value, and Rtf then shows its title with an empty body.
                mSettings ["GIGACOLOR"]  = (int)value;
            }
        }

        /// <summary>
        /// Same absent-key and int-storage pattern as GigacolorMode, under the ANTIALIASING key.
        /// </summary>
        public AntialiasingMode AntialiasingMode
        {
            get
            {
                if (!mSettings.Contains ("ANTIALIASING"))
                {
                    return AntialiasingMode.Default;
                }

                return (AntialiasingMode)mSettings ["ANTIALIASING"];            
            }

            set
            {
                mSettings ["ANTIALIASING"]  = (int)value;
            }
        }

        /// <summary>
        /// Kept under TEXTUREFILTERING. Rtf names only AppDecide, Trilinear and Anisotropic, so any
        /// other non-Default value shows just the title.
        /// </summary>
        public TextureFilteringMode TextureFilteringMode
        {
            get
            {
                if (!mSettings.Contains ("TEXTUREFILTERING"))
                {
                    return TextureFilteringMode.Default;
                }

                return (TextureFilteringMode)mSettings ["TEXTUREFILTERING"];            
            }

            set
            {
                mSettings ["TEXTUREFILTERING"]  = (int)value;
            }
        }

        /// <summary>
        /// Kept under FLIP. Rtf describes AppDecide, OnVBlank and NoWait, and the NoWait text comes
        /// from the string key ending in "Flip.Now".
        /// </summary>
        public FlipMode FlipMode
        {
            get
            {
                if (!mSettings.Contains ("FLIP"))
                {
                    return FlipMode.Default;
                }

                return (FlipMode)mSettings ["FLIP"];            
            }

            set
            {
                mSettings ["FLIP"]  = (int)value;
            }
        }

        /// <summary>
        /// Kept under HUD. Only On and Off get a body text in Rtf.
        /// </summary>
        public HUDMode HUDMode
        {
            get
            {
                if (!mSettings.Contains ("HUD"))
                {
                    return HUDMode.Default;
                }

                return (HUDMode)mSettings ["HUD"];            
            }

            set
            {
                mSettings ["HUD"]  = (int)value;
            }
        }

        /// <summary>
        /// Kept under OGLOVERLAY, with the same On and Off handling in Rtf.
        /// </summary>
        public OGLOverlay OGLOverlay
        {
            get
            {
                if (!mSettings.Contains ("OGLOVERLAY"))
                {
                    return OGLOverlay.Default;
                }

                return (OGLOverlay)mSettings ["OGLOVERLAY"];            
            }

            set
            {
                mSettings ["OGLOVERLAY"]  = (int)value;
            }
        }

        /// <summary>
        /// Declared before OGLVersion, but Rtf writes its section after the OGL version section, so
        /// the tooltip order does not follow the order of the properties.
        /// </summary>
        public AltOGLManufacturerName AltOGLManufacturerName
        {
            get
            {
                if (!mSettings.Contains ("ALTOGLMANUFACTURERNAME"))
                {
                    return AltOGLManufacturerName.Default;
                }

                return (AltOGLManufacturerName)mSettings ["ALTOGLMANUFACTURERNAME"];            
            }

            set
            {
                mSettings ["ALTOGLMANUFACTURERNAME"]  = (int)value;
            }
        }

        /// <summary>
        /// Kept under OGLVERSION. Rtf describes only Version1_1, Version1_2 and Version1_3.
        /// </summary>
        public OGLVersion OGLVersion
        {
            get
            {
                if (!mSettings.Contains ("OGLVERSION"))
                {
                    return OGLVersion.Default;
                }

                return (OGLVersion)mSettings ["OGLVERSION"];            
            }

            set
            {
                mSettings ["OGLVERSION"]  = (int)value;
            }
        }

        /// <summary>
        /// Kept under OGLINDEPENDENTBACKBUFFERS, with On and Off body texts in Rtf.
        /// </summary>
        public OGLIndependentBackBuffers OGLIndependentBackBuffers
        {
            get
            {
                if (!mSettings.Contains ("OGLINDEPENDENTBACKBUFFERS"))
                {
                    return OGLIndependentBackBuffers.Default;
                }

                return (OGLIndependentBackBuffers)mSettings ["OGLINDEPENDENTBACKBUFFERS"];            
            }

            set
            {
                mSettings ["OGLINDEPENDENTBACKBUFFERS"]  = (int)value;
            }
        }

        /// <summary>
        /// The value is stored and returned whatever the display supports. Only Rtf checks the
        /// capability, so a stored stereo setting persists even where it is never shown.
        /// </summary>
        public OGLStereo OGLStereo
        {
            get
            {
                if (!mSettings.Contains ("OGLSTEREO"))
                {
                    return OGLStereo.Default;
                }

                return (OGLStereo)mSettings ["OGLSTEREO"];            
            }

            set
            {
                mSettings ["OGLSTEREO"]  = (int)value;
            }
        }

        /// <summary>
        /// Like OGLStereo, this is filtered only in Rtf, and by its own capability flag.
        /// </summary>
        public OGLStereoDepth OGLStereoDepth
        {
            get
            {
                if (!mSettings.Contains ("OGLSTEREODEPTH"))
                {
                    return OGLStereoDepth.Default;
                }

                return (OGLStereoDepth)mSettings ["OGLSTEREODEPTH"];            
            }

            set
            {
                mSettings ["OGLSTEREODEPTH"]  = (int)value;
            }
        }

        /// <summary>
        /// An application with no ENABLED entry counts as enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                if (!mSettings.Contains ("ENABLED"))
                {
                    return true;
                }

                // Unlike the enum settings, ENABLED holds a boxed bool, so a stored int under this
                // key would make the cast throw.
                return (bool)mSettings ["ENABLED"];            
            }

            set
            {
                // Writing false stores an explicit entry, which differs from an absent key that
                // reads as true.
                mSettings ["ENABLED"]  = value;
            }
        }

        /// <summary>
        /// Kept under FILENAME, with the same empty-string fallback as PathName.
        /// </summary>
        public string FileName
        {
            get
            {
                if (!mSettings.Contains ("FILENAME"))
                {
                    return "";
                }

                return (string)mSettings ["FILENAME"];            
            }

            set
            {
                mSettings ["FILENAME"]  = value;
            }
        }

        /// <summary>
        /// With no APPTYPE entry, the default is Cad rather than a Default member.
        /// </summary>
        public ApplicationType ApplicationType
        {
            get
            {
                if (!mSettings.Contains ("APPTYPE"))
                {
                    return ApplicationType.Cad;
                }

                return (ApplicationType)mSettings ["APPTYPE"];            
            }

            set
            {
                // Stored as an int like the other enums, so only the absent-key fallback sets this
                // property apart from them.
                mSettings ["APPTYPE"]  = (int)value;
            }
        }

        /// <summary>
        /// Kept under VERSION. It is a free-form string and is not related to the OGLVERSION enum
        /// setting.
        /// </summary>
        public string Version
        {
            get
            {
                if (!mSettings.Contains ("VERSION"))
                {
                    return "";
                }

                return (string)mSettings ["VERSION"];            
            }

            set
            {
                mSettings ["VERSION"]  = value;
            }
        }

        /// <summary>
        /// Kept under PRODUCTNAME, with the empty-string fallback.
        /// </summary>
        public string ProductName
        {
            get
            {
                if (!mSettings.Contains ("PRODUCTNAME"))
                {
                    return "";
                }

                return (string)mSettings ["PRODUCTNAME"];            
            }

            set
            {
                mSettings ["PRODUCTNAME"]  = value;
            }
        }

        /// <summary>
        /// The property name and its key differ: the value is kept under APPNAME.
        /// </summary>
        public string ApplicationName
        {
            get
            {
                if (!mSettings.Contains ("APPNAME"))
                {
                    return "";
                }

                return (string)mSettings ["APPNAME"];            
            }

            set
            {
                mSettings ["APPNAME"]  = value;
            }
        }

        /// <summary>
        /// Creates RTF text that describes the current settings that can be used in a ToolTip.
        /// </summary>
        public string Rtf (string sDisplayName)
        {
            // Capabilities are looked up for the given display and used only to decide whether the
            // two stereo sections are shown.
            GetAppHintsCapabilities appHintsCapabilities = new GetAppHintsCapabilities (sDisplayName);

            // A RichTextBox is used only to build the text; its Rtf property turns the font runs
            // into RTF markup.
            RichTextBox bodyContainer = new RichTextBox();
            // Clearing the text means the box holds only the sections appended below.
            bodyContainer.Text = "";

            // Sections come in a fixed order, and each is skipped while its value is Default. If
            // every setting is Default, the result is RTF markup with no visible text.
            if (GigacolorMode != GigacolorMode.Default)
            {
                // SelectionFont is set before each AppendText so the text that follows takes that
                // font.
                bodyContainer.SelectionFont = mDescriptionFontBold;
                
                // Titles and bodies are looked up by resource key in the shared string manager, so
                // the tooltip follows the current localization.
                string name = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Gigacolor.Title");
                
                bodyContainer.AppendText (name);
                // A single newline separates a title from its body. The "\n\n" after a body leaves
                // a blank line before the next title.
                bodyContainer.AppendText ("\n");
                
                bodyContainer.SelectionFont = mDescriptionFont;
                
                // A value not named in the switch still gives its title, followed by an empty
                // line.
                string body = "";

                // For example, with GigacolorMode On the output is the bold Gigacolor title, a
                // newline, the regular "On" text and a blank line.
                switch (GigacolorMode)
                {
                    case GigacolorMode.On:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Gigacolor.On");
                        break;
                    case GigacolorMode.Off:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Gigacolor.Off");
                        break;
                }

                bodyContainer.AppendText (body);
                bodyContainer.AppendText ("\n\n");
            }

            // The getter is called again for the switch below, so each section reads its table
            // entry twice.
            if (AntialiasingMode != AntialiasingMode.Default)
            {
                bodyContainer.SelectionFont = mDescriptionFontBold;

                string name = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Antialiasing.Title");

                bodyContainer.AppendText (name);
                bodyContainer.AppendText ("\n");

                bodyContainer.SelectionFont = mDescriptionFont;
                string body = "";

                // Five antialiasing values have texts: FAA 16x by application or forced, 4x
                // supersampling by application or forced, and antialiasing off.
                switch (AntialiasingMode)
                {
                    case AntialiasingMode.FAA16App:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Antialiasing.FAA16xApp");
                        break;
                    case AntialiasingMode.FAA16Forced:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Antialiasing.FAA16xForced");
                        break;
                    case AntialiasingMode.SuperSampling4xApp:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Antialiasing.4xSupersamplingApp");
                        break;
                    case AntialiasingMode.SuperSampling4xForced:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Antialiasing.4xSupersamplingForced");
                        break;
                    case AntialiasingMode.AntialiasingOff:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Antialiasing.AntialiasingOff");
                        break;
                }

                bodyContainer.AppendText (body);
                bodyContainer.AppendText ("\n\n");
            }


            // Same title, body and blank-line layout as the sections above.
            if (TextureFilteringMode != TextureFilteringMode.Default)
            {
                bodyContainer.SelectionFont = mDescriptionFontBold;

                string name = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.TextureFiltering.Title");

                bodyContainer.AppendText (name);
                bodyContainer.AppendText ("\n");

                bodyContainer.SelectionFont = mDescriptionFont;

                string body = "";

                switch (TextureFilteringMode)
                {
                    case TextureFilteringMode.AppDecide:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.TextureFiltering.App");
                        break;
                    case TextureFilteringMode.Trilinear:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.TextureFiltering.Trilinear");
                        break;
                    case TextureFilteringMode.Anisotropic:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.TextureFiltering.Anisotropic");
                        break;
                }

                bodyContainer.AppendText (body);
                bodyContainer.AppendText ("\n\n");
            }

            // The Flip section uses the same bold-title, regular-body steps.
            if (FlipMode != FlipMode.Default)
            {
                bodyContainer.SelectionFont = mDescriptionFontBold;

                string name = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Flip.Title");

                bodyContainer.AppendText (name);
                bodyContainer.AppendText ("\n");

                bodyContainer.SelectionFont = mDescriptionFont;

                string body = "";

                switch (FlipMode)
                {
                    case FlipMode.AppDecide:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Flip.App");
                        break;
                    case FlipMode.OnVBlank:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Flip.OnVBlank");
                        break;
                    case FlipMode.NoWait:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.Flip.Now");
                        break;
                }

                bodyContainer.AppendText (body);
                bodyContainer.AppendText ("\n\n");
            }

            // HUD section; only On and Off produce body text.
            if (HUDMode != HUDMode.Default)
            {
                bodyContainer.SelectionFont = mDescriptionFontBold;

                string name = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.HUD.Title");
                                          
                bodyContainer.AppendText (name);
                bodyContainer.AppendText ("\n");
                            
                bodyContainer.SelectionFont = mDescriptionFont;

                string body = "";

                switch (HUDMode)
                {
                    case HUDMode.Off:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.HUD.Off");
                        break;
                    case HUDMode.On:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.HUD.On");
                        break;
                }

                bodyContainer.AppendText (body);
                bodyContainer.AppendText ("\n\n");
            }


            // The overlay section follows the same layout.
            if (OGLOverlay != OGLOverlay.Default)
            {
                bodyContainer.SelectionFont = mDescriptionFontBold;

                string name = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLOverlay.Title");
  
                bodyContainer.AppendText (name);
                bodyContainer.AppendText ("\n");

                bodyContainer.SelectionFont = mDescriptionFont;

                string body = "";

                switch (OGLOverlay)
                {
                    case OGLOverlay.Off:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLOverlay.Off");
                        break;
                    case OGLOverlay.On:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLOverlay.On");
                        break;
                }

                bodyContainer.AppendText (body);
                bodyContainer.AppendText ("\n\n");
            }

            // The OGL version section lists three versions; any other non-Default value leaves the
            // body empty.
            if (OGLVersion != OGLVersion.Default)
            {
                bodyContainer.SelectionFont = mDescriptionFontBold;

                string name = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLVersion.Title");

                bodyContainer.AppendText (name);
                bodyContainer.AppendText ("\n");

                bodyContainer.SelectionFont = mDescriptionFont;

                string body = "";

                switch (OGLVersion)
                {
                    case OGLVersion.Version1_1:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLVersion.1_1");
                        break;
                    case OGLVersion.Version1_2:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLVersion.1_2");
                        break;
                    case OGLVersion.Version1_3:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLVersion.1_3");
                        break;
                }

                bodyContainer.AppendText (body);
                bodyContainer.AppendText ("\n\n");
            }

            // This section comes after the OGL version section.
            if (AltOGLManufacturerName != AltOGLManufacturerName.Default)
            {
                bodyContainer.SelectionFont = mDescriptionFontBold;

                string name = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.AltOGLManufacturerName.Title");

                bodyContainer.AppendText (name);
                bodyContainer.AppendText ("\n");

                bodyContainer.SelectionFont = mDescriptionFont;

                string body = "";

                switch (AltOGLManufacturerName)
                {
                    case AltOGLManufacturerName.Off:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.AltOGLManufacturerName.Off");
                        break;
                    case AltOGLManufacturerName.On:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.AltOGLManufacturerName.On");
                        break;
                }

                bodyContainer.AppendText (body);
                bodyContainer.AppendText ("\n\n");
            }

            // The independent back buffers section is the last one shown without a capability
            // check.
            if (OGLIndependentBackBuffers != OGLIndependentBackBuffers.Default)
            {
                bodyContainer.SelectionFont = mDescriptionFontBold;

                string name = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLIndependentBackBuffers.Title");
              
                bodyContainer.AppendText (name);
                bodyContainer.AppendText ("\n");

                bodyContainer.SelectionFont = mDescriptionFont;
               
                string body = "";

                switch (OGLIndependentBackBuffers)
                {
                    case OGLIndependentBackBuffers.Off:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLIndependentBackBuffers.Off");
                        break;
                    case OGLIndependentBackBuffers.On:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLIndependentBackBuffers.On");
                        break;
                }

                bodyContainer.AppendText (body);
                bodyContainer.AppendText ("\n\n");
            }
            
            // Stereo is shown only when it is set and the display reports stereo capability;
            // otherwise the stored value is left out of the summary.
            if (OGLStereo != OGLStereo.Default && appHintsCapabilities.OGLStereo)
            {
                bodyContainer.SelectionFont = mDescriptionFontBold;

                string name = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLStereo.Title");
 
                bodyContainer.AppendText (name);
                bodyContainer.AppendText ("\n");

                bodyContainer.SelectionFont = mDescriptionFont;

                string body = "";

                switch (OGLStereo)
                {
                    case OGLStereo.Off:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLStereo.Off");
                        break;
                    case OGLStereo.On:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLStereo.On");
                        break;
                }

                bodyContainer.AppendText (body);
                bodyContainer.AppendText ("\n\n");
            }
            
            // Stereo depth checks its own capability flag and does not depend on the OGLStereo
            // section, so it can appear even when the stereo section is left out.
            if (OGLStereoDepth != OGLStereoDepth.Default && appHintsCapabilities.OGLStereoDepth)
            {
                bodyContainer.SelectionFont = mDescriptionFontBold;
                
                string name = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLStereoDepth.Title");

                bodyContainer.AppendText (name);
                bodyContainer.AppendText ("\n");

                bodyContainer.SelectionFont = mDescriptionFont;

                string body = "";

                switch (OGLStereoDepth)
                {
                    case OGLStereoDepth.Off:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLStereoDepth.Off");
                        break;
                    case OGLStereoDepth.On:
                        body = StaticManagers.StringManager.GetString ("PanelAppHints.Summary.OGLStereoDepth.On");
                        break;
                }

                // As the last possible section, stereo depth gets no trailing blank lines, so the
                // tooltip ends without padding.
                bodyContainer.AppendText (body);
            }

            // The markup is read while the control still exists. It carries the bold and regular
            // font runs set through SelectionFont.
            string rtf = bodyContainer.Rtf;
            // The box is only a formatting buffer and is never shown, so it is disposed as soon as
            // the markup has been captured.
            bodyContainer.Dispose ();

            return rtf;
        }

        /// <summary>
        /// Copies every entry into this object's own table after clearing it, so any keys absent
        /// from the source are removed; passing this instance itself would empty the table.
        /// </summary>
        public void Update (ApplicationSettings settings)
        {
            // Null is rejected before Clear runs, so a failed call leaves the current entries
            // untouched.
            if (settings == null)
            {
                throw new ArgumentNullException ("settings");
            }

            // Clearing first, rather than replacing the table, keeps the same Hashtable instance
            // that was passed to the constructor.
            mSettings.Clear ();
            // Only the source table's keys are walked, so after this loop the two tables have the
            // same key set.
            foreach (object key in settings.mSettings.Keys)
            {
                // Each entry is set key by key into this instance's own table, so the two
                // instances keep separate tables with equal contents.
                mSettings [key] = settings.mSettings [key];
            }
        }

        /// <summary>
        /// The live table itself is handed to the editor under "AppHints", the same key FromReader
        /// reads.
        /// </summary>
        public void Save (ISettingsEditor editor)
        {
            // The whole table is saved, including any keys the reader supplied that have no
            // property here.
            editor.SetSetting ("AppHints", mSettings);
        }

        /// <summary>
        /// Static fonts are shared by every instance and every call to Rtf, and are never disposed
        /// here.
        /// </summary>
        private static Font mDescriptionFontBold = new Font ("Tahoma", 8.25f, FontStyle.Bold);
        /// <summary>
        /// The regular font is used for the body text; its bold twin is used for the titles.
        /// </summary>
        private static Font mDescriptionFont     = new Font ("Tahoma", 8.25f, FontStyle.Regular);

		/// <summary>
		/// This table is never null after construction. Values written through the properties are
		/// strings, a bool under ENABLED, and ints for every enum setting.
		/// </summary>
		private Hashtable	mSettings;
	}

}
