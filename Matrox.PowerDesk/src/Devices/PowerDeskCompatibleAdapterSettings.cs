/*
 * Wraps one display adapter's driver attributes in a settings object that reads live values and
 * stages changes for a later apply step. Callers get an instance only through the static factory,
 * which returns a private implementation bound to a single adapter. Each attribute getter first
 * asks the driver whether that attribute is supported, then runs a fresh single-attribute query,
 * so nothing is cached between reads. Each setter checks that the attribute is adjustable, writes
 * into one shared pending-attributes buffer and marks the object dirty. The driver only sees those
 * writes when the apply framework calls Test or Apply through the applier interfaces, and the
 * completion callback then raises a per-adapter change notification.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Devices
{
    /// <summary>
    /// Static holder for the factory. The private constructor below means FromAdapter is the only
    /// way to obtain settings.
    /// </summary>
    public sealed class PowerDeskCompatibleAdapterSettings
    {
        /// <summary>
        /// Private so that the outer class can never be instantiated; it exists only to host
        /// FromAdapter and the nested implementation.
        /// </summary>
        private PowerDeskCompatibleAdapterSettings() {}

        /// <summary>
        /// Builds a new implementation on each call, so two calls for the same adapter give
        /// independent objects, each with its own pending buffer and dirty flag. A null adapter
        /// surfaces as ArgumentNullException thrown by the implementation's constructor.
        /// </summary>
        public static IPowerDeskCompatibleAdapterSettings FromAdapter(IPowerDeskCompatibleAdapter adapter)
        {
            return new IPowerDeskCompatibleAdapterSettingsImpl(adapter);
        }

        /// <summary>
        /// Implements the settings interface and the applier interfaces explicitly. Setters stage
        /// values in mSetAttribs. The object reports itself as its own single attributes applier,
        /// and Test/Apply push the staged buffer to the driver.
        /// </summary>
        private class IPowerDeskCompatibleAdapterSettingsImpl : IPowerDeskCompatibleAdapterSettings, IApplicable, IAttributesApplier, IApplier
        {
            public IPowerDeskCompatibleAdapterSettingsImpl(IPowerDeskCompatibleAdapter adapter)
            {
                // The null check must run before the lines below, because both of them dereference
                // adapter.SafeDisplay.
                if (adapter==null)
                    throw new ArgumentNullException("adapter");
                
                mAdapter = adapter;
                // Creates the buffer of pending writes, tied to the display name. Setters fill it,
                // Apply and Test hand it to the driver, and Reset replaces it.
                mSetAttribs = new SetAdapterAttributes(adapter.SafeDisplay.Name);
            }

            #region IPowerDeskCompatibleAdapterSettings members
            /// <summary>
            /// Returns the adapter given at construction. mAdapter is assigned only in the
            /// constructor, so this value never changes for the life of the object.
            /// </summary>
            IPowerDeskCompatibleAdapter IPowerDeskCompatibleAdapterSettings.Adapter
            {
                get {return mAdapter;}
            }

            /// <summary>
            /// Builds a fresh query object from the display name and the numeric value of id, so
            /// the answer reflects the driver at the moment of the call. Every attribute getter
            /// below calls this first and throws InvalidOperationException when it returns false.
            /// </summary>
            bool IPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId id)
            {
                IsAdapterAttributeSupported attrib = new IsAdapterAttributeSupported(mAdapter.SafeDisplay.Name, (int)id);
                return attrib.Supported;
            }

            /// <summary>
            /// Same query pattern for adjustability, and every setter gates on it. Support and
            /// adjustability are separate questions: a setter checks only this, never IsSupported.
            /// </summary>
            bool IPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId id)
            {
                IsAdapterAttributeAdjustable attrib = new IsAdapterAttributeAdjustable(mAdapter.SafeDisplay.Name, (int)id);
                return attrib.Adjustable;
            }

            /// <summary>
            /// Bus mastering is exposed as a bool, but the driver exchanges it as an int in both
            /// directions.
            /// </summary>
            bool IPowerDeskCompatibleAdapterSettings.BusMastering
            {
                get
                {
                    // Goes through the interface-typed self reference, because IsSupported is an
                    // explicit interface member and cannot be called on the class directly.
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.BusMastering))
                        throw new InvalidOperationException("Bus mastering not supported");

                    // The query names only the one attribute this property needs. Each read
                    // therefore costs a separate driver round trip.
                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.BusMastering});

                    // Any nonzero value maps to true, not just 1. For example, 2 gives true and 0
                    // gives false.
                    return attribs.BusMastering == 0 ? false : true;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.BusMastering))
                        throw new InvalidOperationException("Bus mastering not adjustable");
                    
                    // Staged as exactly 1 or 0. Nothing reaches the driver until the apply
                    // framework calls Apply.
                    mSetAttribs.BusMastering = value ? 1 : 0;
                    // Raising the flag is what IApplier.IsDirty reports to the framework. A setter
                    // that skipped it would leave its staged value unnoticed.
                    mDirty = true;
                }
            }

            /// <summary>
            /// Lists the AGP speeds the driver reports. The AGPSpeed setter reads this list to
            /// validate its argument, so this getter's support check also runs on every AGP speed
            /// write.
            /// </summary>
            AGPSpeed[] IPowerDeskCompatibleAdapterSettings.SupportAGPSpeeds
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.AGPSpeed))
                        throw new InvalidOperationException("AGP speed not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.AGPSpeed});

                    // The query result is cast straight to an AGPSpeed array. The elements are
                    // whatever the driver returned, in the driver's order.
                    return (AGPSpeed[])attribs.SupportedAGPSpeeds;
                }
            }

            /// <summary>
            /// Current AGP speed. The driver's int is cast to the enum, and a cast of an int
            /// outside the enum's named values still succeeds in C#.
            /// </summary>
            AGPSpeed IPowerDeskCompatibleAdapterSettings.AGPSpeed
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.AGPSpeed))
                        throw new InvalidOperationException("AGP speed not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.AGPSpeed});

                    return (AGPSpeed)attribs.AGPSpeed;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.AGPSpeed))
                        throw new InvalidOperationException("AGP speed not adjustable");

                    // Array.IndexOf returns -1 when value is absent from the reported list, which
                    // gives ArgumentException. If AGP speed is adjustable but not reported as
                    // supported, reading the list throws InvalidOperationException here instead.
                    if (Array.IndexOf(ThisIPowerDeskCompatibleAdapterSettings.SupportAGPSpeeds, value)==-1)
                        throw new ArgumentException("Not a supported AGP speed");

                    // Stored as the enum's underlying int in the pending buffer.
                    mSetAttribs.AGPSpeed = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Derives a distinct list of desktop modes from the driver's display setups. The
            /// DesktopMode setter validates against this list.
            /// </summary>
            DesktopMode[] IPowerDeskCompatibleAdapterSettings.SupportedDesktopModes
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DisplaySetup))
                        throw new InvalidOperationException("Display setup not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DisplaySetup});

                    ArrayList supportedDesktopModes = new ArrayList();

                    foreach (DisplaySetup ds in attribs.SupportedDisplaySetups)
                    {
                        // Setups reporting zero or a negative layout count are skipped before
                        // conversion, so they never contribute a mode.
                        if (ds.iNumLayouts <= 0)
                            continue; // skip unsupported display setup.
                        // Several display setups can convert to the same desktop mode, which is
                        // why the result is deduplicated next.
                        DesktopMode desktopMode = DesktopModeConverter.FromDisplaySetup(ds);
                        // ArrayList.Contains compares with Equals, so the first occurrence is kept
                        // and the order of first appearance is preserved. For example, S1 (2
                        // layouts) gives A, S2 (0 layouts) is skipped, S3 (1 layout) gives A and
                        // S4 (3 layouts) gives B, so the result is {A, B}.
                        if (!supportedDesktopModes.Contains(desktopMode))
                            supportedDesktopModes.Add(desktopMode);
                    }

                    // ToArray with an element type yields a typed DesktopMode array. It is empty
                    // when every setup was skipped or none were reported.
                    return (DesktopMode[])supportedDesktopModes.ToArray(typeof(DesktopMode));
                }
            }

            /// <summary>
            /// Converts the driver's currently selected setup into a mode. Unlike the supported
            /// list, the selected setup is not filtered by layout count.
            /// </summary>
            DesktopMode IPowerDeskCompatibleAdapterSettings.DesktopMode
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DisplaySetup))
                        throw new InvalidOperationException("Display setup not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DisplaySetup});

                    return DesktopModeConverter.FromDisplaySetup(attribs.SelectedDisplaySetup);
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DisplaySetup))
                        throw new InvalidOperationException("Display setup not adjustable");

                    // Validates against SupportedDesktopModes. A mode whose setups all report no
                    // layouts is therefore rejected here with ArgumentException.
                    if (Array.IndexOf(ThisIPowerDeskCompatibleAdapterSettings.SupportedDesktopModes, value)==-1)
                        throw new ArgumentException("Not a supported desktop mode");

                    // The mode is converted back into a display setup before staging. This
                    // DesktopMode setter and the DisplaySetup setter write the same buffer field,
                    // so whichever runs last before Apply wins.
                    mSetAttribs.SelectedDisplaySetup = DesktopModeConverter.FromDesktopMode(value);
                    mDirty = true;
                }
            }

            /// <summary>
            /// Raw display setups, deduplicated. Unlike SupportedDesktopModes, this list keeps
            /// setups whose layout count is zero or negative.
            /// </summary>
            DisplaySetup[] IPowerDeskCompatibleAdapterSettings.SupportedDisplaySetups
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DisplaySetup))
                        throw new InvalidOperationException("Display setup not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DisplaySetup});

                    ArrayList supportedDisplaySetups = new ArrayList();

                    // The same order-preserving Equals-based deduplication as for desktop modes,
                    // with no conversion step.
                    foreach (DisplaySetup ds in attribs.SupportedDisplaySetups)
                    {
                        if (!supportedDisplaySetups.Contains(ds))
                            supportedDisplaySetups.Add(ds);
                    }

                    // Typed array in order of first appearance. It is empty when the driver
                    // reports no setups.
                    return (DisplaySetup[])supportedDisplaySetups.ToArray(typeof(DisplaySetup));
                }
            }

            /// <summary>
            /// Returns the driver's selected setup unchanged, with no conversion to a mode.
            /// </summary>
            DisplaySetup IPowerDeskCompatibleAdapterSettings.DisplaySetup
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DisplaySetup))
                        throw new InvalidOperationException("Display setup not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DisplaySetup});

                    return attribs.SelectedDisplaySetup;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DisplaySetup))
                        throw new InvalidOperationException("Display setup not adjustable");

                    // Only the adjustability check gates this value: it is not looked up in
                    // SupportedDisplaySetups, so any DisplaySetup is staged as given.
                    mSetAttribs.SelectedDisplaySetup = value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Registration is a plain bool in both directions. It is read from Registered and
            /// staged into Register, with no int conversion.
            /// </summary>
            bool IPowerDeskCompatibleAdapterSettings.Registration
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.Registration))
                        throw new InvalidOperationException("Registration not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.Registration});

                    return attribs.Registered;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.Registration))
                        throw new InvalidOperationException("Registration not adjustable");

                    mSetAttribs.Register = value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Current and default values share one attribute id. Both properties pass the same
            /// support check and read different fields of the same kind of query.
            /// </summary>
            DX10BitsFrameBuffer IPowerDeskCompatibleAdapterSettings.DX10BitsFrameBuffer
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DX10BitsFrameBuffer))
                        throw new InvalidOperationException("DX 10 Bits Frame Buffer not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DX10BitsFrameBuffer});

                    // The driver's int is cast to the enum without checking that it names a
                    // defined member.
                    return (DX10BitsFrameBuffer)attribs.DX10BitsFrameBuffer;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DX10BitsFrameBuffer))
                        throw new InvalidOperationException("DX 10 Bits Frame Buffer not adjustable");

                    // Staged as the underlying integer, to be sent at the next Apply.
                    mSetAttribs.DX10BitsFrameBuffer = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only. It reads the driver's default for the same attribute. There is no setter,
            /// and restoring the default means assigning this value to DX10BitsFrameBuffer.
            /// </summary>
            DX10BitsFrameBuffer IPowerDeskCompatibleAdapterSettings.DefaultDX10BitsFrameBuffer
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DX10BitsFrameBuffer))
                        throw new InvalidOperationException("DX 10 Bits Frame Buffer not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DX10BitsFrameBuffer});

                    return (DX10BitsFrameBuffer)attribs.DX10BitsFrameBufferDefault;
                }
            }

            /// <summary>
            /// Full-screen anti-aliasing: same read, check, stage and dirty pattern as the other
            /// enum-valued attributes.
            /// </summary>
            DXFullScreenAntiAliasing IPowerDeskCompatibleAdapterSettings.DXFullScreenAntiAliasing
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DXFullScreenAntiAliasing))
                        throw new InvalidOperationException("DX Full Screen AntiAliasing not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DXFullScreenAntiAliasing});

                    return (DXFullScreenAntiAliasing)attribs.DXFullScreenAntiAliasing;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DXFullScreenAntiAliasing))
                        throw new InvalidOperationException("DX Full Screen AntiAliasing not adjustable");

                    // Stores the underlying int of the enum value. No further validation runs in
                    // this class.
                    mSetAttribs.DXFullScreenAntiAliasing = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default, gated on the same DXFullScreenAntiAliasing support id as the
            /// current value.
            /// </summary>
            DXFullScreenAntiAliasing IPowerDeskCompatibleAdapterSettings.DefaultDXFullScreenAntiAliasing
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DXFullScreenAntiAliasing))
                        throw new InvalidOperationException("DX Full Screen AntiAliasing not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DXFullScreenAntiAliasing});

                    return (DXFullScreenAntiAliasing)attribs.DXFullScreenAntiAliasingDefault;
                }
            }

            /// <summary>
            /// Texture filtering: the current value is read live on every access, and the setter
            /// stages without contacting the driver.
            /// </summary>
            DXTextureFiltering IPowerDeskCompatibleAdapterSettings.DXTextureFiltering
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DXTextureFiltering))
                        throw new InvalidOperationException("DX Texture Filtering not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DXTextureFiltering});

                    return (DXTextureFiltering)attribs.DXTextureFiltering;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DXTextureFiltering))
                        throw new InvalidOperationException("DX Texture Filtering not adjustable");

                    mSetAttribs.DXTextureFiltering = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default for texture filtering, read from the dedicated default field of
            /// the query.
            /// </summary>
            DXTextureFiltering IPowerDeskCompatibleAdapterSettings.DefaultDXTextureFiltering
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DXTextureFiltering))
                        throw new InvalidOperationException("DX Texture Filtering not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DXTextureFiltering});

                    return (DXTextureFiltering)attribs.DXTextureFilteringDefault;
                }
            }

            /// <summary>
            /// Flip-on-vertical-blank setting, exchanged with the driver as an int.
            /// </summary>
            DXFlipOnVBlank IPowerDeskCompatibleAdapterSettings.DXFlipOnVBlank
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DXFlipOnVBlank))
                        throw new InvalidOperationException("DX Flip On VBlank not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DXFlipOnVBlank});

                    return (DXFlipOnVBlank)attribs.DXFlipOnVBlank;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DXFlipOnVBlank))
                        throw new InvalidOperationException("DX Flip On VBlank not adjustable");

                    mSetAttribs.DXFlipOnVBlank = (int)value;
                    mDirty = true;
                }
            }
            
            /// <summary>
            /// Read-only default for the flip setting. It throws InvalidOperationException when the
            /// attribute is unsupported, just like the current-value getter.
            /// </summary>
            DXFlipOnVBlank IPowerDeskCompatibleAdapterSettings.DefaultDXFlipOnVBlank
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DXFlipOnVBlank))
                        throw new InvalidOperationException("DX Flip On VBlank not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DXFlipOnVBlank});

                    return (DXFlipOnVBlank)attribs.DXFlipOnVBlankDefault;
                }
            }

            /// <summary>
            /// Polygon offset method, cast between the enum and the driver's int.
            /// </summary>
            DXPolygonOffsetMethod IPowerDeskCompatibleAdapterSettings.DXPolygonOffsetMethod
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DXPolygonOffsetMethod))
                        throw new InvalidOperationException("DX Polygon Offset Method not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DXPolygonOffsetMethod});

                    return (DXPolygonOffsetMethod)attribs.DXPolygonOffsetMethod;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DXPolygonOffsetMethod))
                        throw new InvalidOperationException("DX Polygon Offset Method not adjustable");

                    mSetAttribs.DXPolygonOffsetMethod = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default for the polygon offset method, from the same single-attribute
            /// query.
            /// </summary>
            DXPolygonOffsetMethod IPowerDeskCompatibleAdapterSettings.DefaultDXPolygonOffsetMethod
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DXPolygonOffsetMethod))
                        throw new InvalidOperationException("DX Polygon Offset Method not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DXPolygonOffsetMethod});

                    return (DXPolygonOffsetMethod)attribs.DXPolygonOffsetMethodDefault;
                }
            }

            /// <summary>
            /// Ten-bit desktop setting: the getter needs support and the setter needs
            /// adjustability. Each is a separate driver query made per call.
            /// </summary>
            Desktop10bits IPowerDeskCompatibleAdapterSettings.Desktop10bits
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.Desktop10bits))
                        throw new InvalidOperationException("Desktop 10 bits not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.Desktop10bits});

                    return (Desktop10bits)attribs.Desktop10bits;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.Desktop10bits))
                        throw new InvalidOperationException("Desktop 10 bits not adjustable");

                    mSetAttribs.Desktop10bits = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default for the ten-bit desktop setting.
            /// </summary>
            Desktop10bits IPowerDeskCompatibleAdapterSettings.DefaultDesktop10bits
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.Desktop10bits))
                        throw new InvalidOperationException("Desktop 10 bits not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.Desktop10bits});

                    return (Desktop10bits)attribs.Desktop10bitsDefault;
                }
            }

            /// <summary>
            /// Desktop line anti-aliasing, following the same pattern.
            /// </summary>
            DesktopLineAntiAliasing IPowerDeskCompatibleAdapterSettings.DesktopLineAntiAliasing
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DesktopLineAntiAliasing))
                        throw new InvalidOperationException("Desktop Line AntiAliasing not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DesktopLineAntiAliasing});

                    return (DesktopLineAntiAliasing)attribs.DesktopLineAntiAliasing;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DesktopLineAntiAliasing))
                        throw new InvalidOperationException("Desktop Line AntiAliasing not adjustable");

                    mSetAttribs.DesktopLineAntiAliasing = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default for line anti-aliasing, gated on the same attribute id.
            /// </summary>
            DesktopLineAntiAliasing IPowerDeskCompatibleAdapterSettings.DefaultDesktopLineAntiAliasing
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DesktopLineAntiAliasing))
                        throw new InvalidOperationException("Desktop Line AntiAliasing not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DesktopLineAntiAliasing});

                    return (DesktopLineAntiAliasing)attribs.DesktopLineAntiAliasingDefault;
                }
            }

            /// <summary>
            /// A plain int passed through unchanged in both directions. This code does no range
            /// check, so any int, including a negative one, is staged as given.
            /// </summary>
            int IPowerDeskCompatibleAdapterSettings.DesktopTextAntiAliasingGamma
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DesktopTextAntiAliasingGamma))
                        throw new InvalidOperationException("Desktop Text AntiAliasing Gamma not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DesktopTextAntiAliasingGamma});

                    return attribs.DesktopTextAntiAliasingGamma;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DesktopTextAntiAliasingGamma))
                        throw new InvalidOperationException("Desktop Text AntiAliasing Gamma not adjustable");

                    mSetAttribs.DesktopTextAntiAliasingGamma = value;
                    mDirty = true;
                }
            }
            
            /// <summary>
            /// The enum maps onto the driver's MotionComp field in both the query and the pending
            /// buffer.
            /// </summary>
            MotionCompensation IPowerDeskCompatibleAdapterSettings.MotionCompensation
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.MotionCompensation))
                        throw new InvalidOperationException("Motion Compensation not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.MotionCompensation});

                    return (MotionCompensation)attribs.MotionComp;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.MotionCompensation))
                        throw new InvalidOperationException("Motion Compensation not adjustable");

                    mSetAttribs.MotionComp = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default, read from MotionCompDefault.
            /// </summary>
            MotionCompensation IPowerDeskCompatibleAdapterSettings.DefaultMotionCompensation
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.MotionCompensation))
                        throw new InvalidOperationException("Motion Compensation not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.MotionCompensation});

                    return (MotionCompensation)attribs.MotionCompDefault;
                }
            }

            /// <summary>
            /// Overlay support: the current value is read from the driver and writes are staged
            /// into the buffer's OverlaySupport field.
            /// </summary>
            OverlaySupport IPowerDeskCompatibleAdapterSettings.OverlaySupport
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.OverlaySupport))
                        throw new InvalidOperationException("Overlay support not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.OverlaySupport});

                    return (OverlaySupport)attribs.OverlaySupport;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.OverlaySupport))
                        throw new InvalidOperationException("Overlay support not adjustable");

                    mSetAttribs.OverlaySupport = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default for overlay support.
            /// </summary>
            OverlaySupport IPowerDeskCompatibleAdapterSettings.DefaultOverlaySupport
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.OverlaySupport))
                        throw new InvalidOperationException("Overlay support not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.OverlaySupport});

                    return (OverlaySupport)attribs.OverlaySupportDefault;
                }
            }

            /// <summary>
            /// Portrait-mode permission. This class has no matching default property for it.
            /// </summary>
            AllowPortraitModes IPowerDeskCompatibleAdapterSettings.AllowPortraitModes
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.AllowPortraitModes))
                        throw new InvalidOperationException("Allow portrait modes not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.AllowPortraitModes});

                    return (AllowPortraitModes)attribs.AllowPortraitModes;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.AllowPortraitModes))
                        throw new InvalidOperationException("Allow portrait modes not adjustable");

                    mSetAttribs.AllowPortraitModes = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Pitch-to-width for the YV12 format. It pairs with a separate YUY2 attribute below
            /// that has its own id and its own checks.
            /// </summary>
            SetPitchToWidthYV12 IPowerDeskCompatibleAdapterSettings.SetPitchToWidthYV12
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYV12))
                        throw new InvalidOperationException("Set pitch to width YV12 not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYV12});

                    return (SetPitchToWidthYV12)attribs.SetPitchToWidthYV12;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYV12))
                        throw new InvalidOperationException("Set pitch to width YV12 not adjustable");

                    mSetAttribs.SetPitchToWidthYV12 = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default for the YV12 pitch setting.
            /// </summary>
            SetPitchToWidthYV12 IPowerDeskCompatibleAdapterSettings.DefaultSetPitchToWidthYV12
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYV12))
                        throw new InvalidOperationException("Set Pitch To Width YV12 not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYV12});

                    return (SetPitchToWidthYV12)attribs.SetPitchToWidthYV12Default;
                }
            }

            /// <summary>
            /// Pitch-to-width for the YUY2 format. It is independent of the YV12 one, so setting
            /// one does not stage the other.
            /// </summary>
            SetPitchToWidthYUY2 IPowerDeskCompatibleAdapterSettings.SetPitchToWidthYUY2
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYUY2))
                        throw new InvalidOperationException("Set pitch to width YUY2 not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYUY2});

                    return (SetPitchToWidthYUY2)attribs.SetPitchToWidthYUY2;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYUY2))
                        throw new InvalidOperationException("Set pitch to width YUY2 not adjustable");

                    mSetAttribs.SetPitchToWidthYUY2 = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default for the YUY2 pitch setting.
            /// </summary>
            SetPitchToWidthYUY2 IPowerDeskCompatibleAdapterSettings.DefaultSetPitchToWidthYUY2
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYUY2))
                        throw new InvalidOperationException("Set Pitch To Width YUY2 not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.SetPitchToWidthYUY2});

                    return (SetPitchToWidthYUY2)attribs.SetPitchToWidthYUY2Default;
                }
            }

            /// <summary>
            /// Overlay flip timing, exchanged with the driver as an int.
            /// </summary>
            FlipOverlayOnVSync IPowerDeskCompatibleAdapterSettings.FlipOverlayOnVSync
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.FlipOverlayOnVSync))
                        throw new InvalidOperationException("Flip overlay on vsync not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.FlipOverlayOnVSync});

                    return (FlipOverlayOnVSync)attribs.FlipOverlayOnVSync;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.FlipOverlayOnVSync))
                        throw new InvalidOperationException("Flip overlay on vsync not adjustable");

                    mSetAttribs.FlipOverlayOnVSync = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default for overlay flip timing.
            /// </summary>
            FlipOverlayOnVSync IPowerDeskCompatibleAdapterSettings.DefaultFlipOverlayOnVSync
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.FlipOverlayOnVSync))
                        throw new InvalidOperationException("Flip overlay on vsync not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.FlipOverlayOnVSync});

                    return (FlipOverlayOnVSync)attribs.FlipOverlayOnVSyncDefault;
                }
            }

            /// <summary>
            /// The enum maps onto the driver's OGLStereoEnabled field in both directions.
            /// </summary>
            OpenGLStereo IPowerDeskCompatibleAdapterSettings.OpenGLStereo
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.OpenGLStereo))
                        throw new InvalidOperationException("OpenGL stereo not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.OpenGLStereo});

                    return (OpenGLStereo)attribs.OGLStereoEnabled;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.OpenGLStereo))
                        throw new InvalidOperationException("OpenGL stereo not adjustable");

                    mSetAttribs.OGLStereoEnabled = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default, read from OGLStereoEnabledDefault.
            /// </summary>
            OpenGLStereo IPowerDeskCompatibleAdapterSettings.DefaultOpenGLStereo
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.OpenGLStereo))
                        throw new InvalidOperationException("OpenGL stereo not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.OpenGLStereo});

                    return (OpenGLStereo)attribs.OGLStereoEnabledDefault;
                }
            }

            /// <summary>
            /// Double-buffered desktop: same gate, query, cast and stage steps as the other enum
            /// attributes.
            /// </summary>
            DoubleBufferedDesktop IPowerDeskCompatibleAdapterSettings.DoubleBufferedDesktop
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DoubleBufferedDesktop))
                        throw new InvalidOperationException("Double buffered not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DoubleBufferedDesktop});

                    return (DoubleBufferedDesktop)attribs.DoubleBufferedDesktop;
                }

                set
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsAdjustable(PowerDeskCompatibleAdapterSettingsId.DoubleBufferedDesktop))
                        throw new InvalidOperationException("Double buffered desktop setting not adjustable");

                    mSetAttribs.DoubleBufferedDesktop = (int)value;
                    mDirty = true;
                }
            }

            /// <summary>
            /// Read-only default for the double-buffered desktop setting.
            /// </summary>
            DoubleBufferedDesktop IPowerDeskCompatibleAdapterSettings.DefaultDoubleBufferedDesktop
            {
                get
                {
                    if (!ThisIPowerDeskCompatibleAdapterSettings.IsSupported(PowerDeskCompatibleAdapterSettingsId.DoubleBufferedDesktop))
                        throw new InvalidOperationException("Double buffered desktop setting not supported");

                    GetAdapterAttributes attribs = new GetAdapterAttributes(mAdapter.SafeDisplay.Name,
                        new PowerDeskCompatibleAdapterSettingsId[]{PowerDeskCompatibleAdapterSettingsId.DoubleBufferedDesktop});

                    return (DoubleBufferedDesktop)attribs.DoubleBufferedDesktopDefault;
                }
            }

            /// <summary>
            /// Handlers are registered with Notifications under a fixed key together with mAdapter,
            /// not with this object. OnCompletion raises the notification under the same key and
            /// adapter, so the two key strings must stay identical.
            /// </summary>
            event AdapterSettingsChangeHandler IPowerDeskCompatibleAdapterSettings.AdapterSettingsChanged
            {
                add    {Notifications.Add("Notifications.AdapterSettings.Change", mAdapter, value);}
                remove {Notifications.Remove("Notifications.AdapterSettings.Change", mAdapter, value);}
            }
            #endregion

            #region IApplicable members
            /// <summary>
            /// Returns null, so this object contributes no state applier to the framework, only the
            /// attributes applier below.
            /// </summary>
            IStateApplier IApplicable.StateApplier
            {
                get {return null;}
            }

            IAttributesApplier[] IApplicable.AttributesAppliers
            {
                // Builds a new one-element array each call, holding this object. The framework
                // then drives the IApplier members below on it.
                get {return new IAttributesApplier[]{this};}
            }

            /// <summary>
            /// Fires the change notification only if state or attributes were actually applied, and
            /// passes the sender as the single argument. When both flags are false, subscribers
            /// hear nothing.
            /// </summary>
            void IApplicable.OnCompletion(object sender, bool stateApplied, bool attributesApplied)
            {
                if (stateApplied || attributesApplied)
                    Notifications.Notify("Notifications.AdapterSettings.Change", mAdapter, new object[]{sender});
            }
            #endregion

            #region IApplier members
            /// <summary>
            /// True after any setter call since construction or the last Apply or Reset.
            /// </summary>
            bool IApplier.IsDirty
            {
                get {return mDirty;}
            }

            /// <summary>
            /// Lets the pending buffer check the staged values without clearing the dirty flag, so
            /// Apply can still follow.
            /// </summary>
            bool IApplier.Test(out ICompletionTask[] tasks)
            {
                bool success = false;

                success = mSetAttribs.Test();
                // Converts the driver's completion data into tasks bound to the adapter's display.
                // The out parameter is assigned whether Test succeeded or not.
                tasks = CompletionTask.FromDriverData(
                    (IDisplay)mAdapter.SafeDisplay,
                    (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);

                return success;
            }

            /// <summary>
            /// Sends the staged values to the driver and returns the driver's success result.
            /// </summary>
            bool IApplier.Apply(out ICompletionTask[] tasks)
            {
                bool success = false;

                success = mSetAttribs.Apply();
                // Completion tasks come from the same buffer after the apply, converted against
                // the adapter's display.
                tasks = CompletionTask.FromDriverData(
                    (IDisplay)mAdapter.SafeDisplay,
                    (gcDrvCompletionTask[])mSetAttribs.CompletionTasks);

                // Cleared whatever success says. The buffer itself is kept, because only Reset
                // builds a fresh one.
                mDirty = false;
                return success;
            }

            void IApplier.Reset()
            {
                // The order does not matter here: clearing the flag and replacing the buffer
                // together discard every staged value.
                mDirty = false;
                // Builds a fresh buffer for the same display name, exactly as the constructor
                // does.
                mSetAttribs = new SetAdapterAttributes(mAdapter.SafeDisplay.Name);
            }
            #endregion

            #region IPowerDeskCompatibleAdapterSettings implemented only app's type members
            /// <summary>
            /// The interface members are explicit implementations, reachable only through the
            /// interface type. This property returns this typed as the interface so the getters and
            /// setters can call IsSupported, IsAdjustable and the supported lists.
            /// </summary>
            private IPowerDeskCompatibleAdapterSettings ThisIPowerDeskCompatibleAdapterSettings
            {
                get {return this;}
            }
            #endregion

            /// <summary>
            /// Assigned once in the constructor. It supplies the display name for every query and
            /// the key for notifications.
            /// </summary>
            private IPowerDeskCompatibleAdapter mAdapter;
            /// <summary>
            /// The pending writes shared by all setters. It is replaced only by Reset.
            /// </summary>
            private SetAdapterAttributes mSetAttribs;
            /// <summary>
            /// Set by every setter and cleared by Apply and Reset. Test leaves it unchanged.
            /// </summary>
            private bool mDirty=false;
        }
    }
}
