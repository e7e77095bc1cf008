/*
 * Turns generic displays into Matrox views that are also attached to the desktop. All walks
 * AttachedDisplay.All, keeps the displays that MatroxDisplay.IsMatrox accepts, and passes each one
 * to FromDisplay. FromDisplay returns an object that already has the interface, or else wraps it
 * in the private IMatroxAttachedDisplayImpl. The wrapper stores only the IDisplay, forwards
 * IDisplay members to it, and builds the attached and Matrox views of the same display on first
 * use. Validity (MatroxDisplay.IsValid plus AttachedToDesktop) is enforced when a wrapper is built
 * and again whenever its MatroxAttachedAdapter is read.
 */
using System;
using System.Collections;
using System.Drawing;

using Matrox.PowerDesk.Escapes;


namespace Matrox.PowerDesk.Devices
{	
    public sealed class MatroxAttachedDisplay
    {
        /// <summary>
        /// The constructor is private so the class cannot be instantiated; every member is static.
        /// </summary>
        private MatroxAttachedDisplay()
        {}
    
        public static IMatroxAttachedDisplay[] All
        {
            get
            {
                // An ArrayList is used because the number of Matrox displays is only known after
                // the loop.
                ArrayList displays = new ArrayList();

                // If a display passes IsMatrox but the wrapper's Validate call fails, the
                // ApplicationException propagates out of this getter.
                foreach(IAttachedDisplay d in AttachedDisplay.All)
                    if(MatroxDisplay.IsMatrox(d))
                        displays.Add(MatroxAttachedDisplay.FromDisplay(d));

                // ToArray with a type gives a typed IMatroxAttachedDisplay[] rather than object[].
                // With no Matrox displays the result is an empty array, not null.
                return (IMatroxAttachedDisplay[])displays.ToArray(typeof(IMatroxAttachedDisplay));
            }
        }

        /// <summary>
        /// A null display makes the as-cast null too, so it reaches the wrapper constructor and
        /// ends as ArgumentNullException. An input that already implements IMatroxAttachedDisplay
        /// is returned as is, without validation.
        /// </summary>
        public static IMatroxAttachedDisplay FromDisplay(IDisplay display)
        {
            IMatroxAttachedDisplay matroxDisplay = display as IMatroxAttachedDisplay;

            if(matroxDisplay == null)
            {
                matroxDisplay = new IMatroxAttachedDisplayImpl(display);
            }

            return matroxDisplay;
        }

        /// <summary>
        /// Accepts only an object whose exact runtime type is the private wrapper, so any other
        /// implementation of IMatroxAttachedDisplay is rejected with ApplicationException; null
        /// raises ArgumentNullException first. The object is returned by cast, without
        /// revalidation.
        /// </summary>
        public static IMatroxAttachedDisplay FromSerializedObject(object data)
        {
            if(data == null)
                throw new ArgumentNullException("data");

            if(data.GetType().Equals(typeof(IMatroxAttachedDisplayImpl)))
                return (IMatroxAttachedDisplay)data;

            throw new ApplicationException("Unknown serialized type");
        }

        internal static bool IsValid(IMatroxAttachedDisplay display)
        {
            // The && short-circuits, so AttachedToDesktop is read only after MatroxDisplay.IsValid
            // has accepted the display.
            return MatroxDisplay.IsValid(display) && display.AttachedToDesktop;
        }

        internal static void Validate(IMatroxAttachedDisplay display)
        {
            // The message uses the display's ToString. For a wrapper that is the inner display's
            // text followed by " (Matrox & Attached)".
            if(!IsValid(display))
                throw new ApplicationException("Invalid display: " + display);
        }

        /// <summary>
        /// Only mDisplay is serialized, so the runtime type of the wrapped display must itself be
        /// serializable. The two cached views are NonSerialized, come back null after
        /// deserialization, and are rebuilt by the Internal properties.
        /// </summary>
        [Serializable]
        private class IMatroxAttachedDisplayImpl : IMatroxAttachedDisplay
        {
            private IDisplay        mDisplay;
            [NonSerialized]
            private IAttachedDisplay    mAttachedDisplay;
            [NonSerialized]
            private IMatroxDisplay      mMatroxDisplay;

            public IMatroxAttachedDisplayImpl(IDisplay display)
            {
                if(display == null)
                    throw new ArgumentNullException("display");

                mDisplay    = display;

                // Validate must run after mDisplay is set, because IsValid reads AttachedToDesktop
                // through this wrapper, which forwards to mDisplay.
                MatroxAttachedDisplay.Validate(this);
            }

            public override string ToString()
            {
                return mDisplay + " (Matrox & Attached)";
            }

            /// <summary>
            /// Equality is decided by the wrapped display's Equals, with src passed as given; a
            /// wrapper argument is not unwrapped. GetHashCode matches this by returning the inner
            /// display's hash.
            /// </summary>
            public override bool Equals(object src)
            {
                return mDisplay.Equals(src);
            }

            public override int GetHashCode()
            {
                return mDisplay.GetHashCode();
            }

            bool IDevice.Valid 
            { 
                get
                {
                    // Recomputed on every read, so a wrapper that was valid at construction
                    // reports false once AttachedToDesktop turns false.
                    return MatroxAttachedDisplay.IsValid(this);
                }
            }


            /// <summary>
            /// The IDisplay members below forward straight to mDisplay, with no validation.
            /// </summary>
            string IDisplay.Name 
            { 
                get
                {
                    return mDisplay.Name;
                }
            }

            string IDisplay.DeviceKey 
            { 
                get
                {
                    return mDisplay.DeviceKey;
                }
            }
        
            IAdapter IDisplay.Adapter 
            { 
                get
                {
                    return mDisplay.Adapter;
                }
            }

            int IDisplay.AdapterDisplayIndex
            {
                get
                {
                    return mDisplay.AdapterDisplayIndex;
                }
            }

            int IDisplay.DesktopIndex
            { 
                get
                {
                    return mDisplay.DesktopIndex;
                }
            }

            bool IDisplay.AttachedToDesktop
            { 
                get
                {
                    return mDisplay.AttachedToDesktop;
                }
            }

            bool IDisplay.AttachToDesktop()
            {
                return mDisplay.AttachToDesktop();
            }

            bool IDisplay.AttachToDesktop(bool test)
            {
                return mDisplay.AttachToDesktop(test);
            }

            bool IDisplay.AttachToDesktop(ModeChange mode)
            {
                return mDisplay.AttachToDesktop(mode);
            }

            bool IDisplay.AttachToDesktop(ModeChange mode, bool test)
            {
                return mDisplay.AttachToDesktop(mode, test);
            }

            bool IDisplay.AttachToDesktop(ModeChange mode, Point point)
            {
                return mDisplay.AttachToDesktop(mode, point);
            }

            bool IDisplay.AttachToDesktop(ModeChange mode, Point point, bool test)
            {
                return mDisplay.AttachToDesktop(mode, point, test);
            }

            Mode[] IDisplay.AvailableModes
            {
                get
                {
                    return mDisplay.AvailableModes;
                }
            }


            Mode[] IDisplay.AvailableRawModes
            {
                get
                {
                    return mDisplay.AvailableRawModes;
                }
            }


            /// <summary>
            /// IAttachedDisplay members go through InternalAttachedDisplay, so the first such call
            /// builds the attached view.
            /// </summary>
            IAttachedMonitor IAttachedDisplay.AttachedMonitor
            {
                get
                {
                    return InternalAttachedDisplay.AttachedMonitor;
                }
            }

            IAttachedAdapter IAttachedDisplay.AttachedAdapter
            {
                get
                {
                    return InternalAttachedDisplay.AttachedAdapter;
                }
            }

            bool IAttachedDisplay.Primary
            {
                set
                {
                    // The setter forwards to the cached attached view; this wrapper keeps no
                    // Primary state of its own.
                    InternalAttachedDisplay.Primary = value;
                }
                get
                {
                    return InternalAttachedDisplay.Primary;
                }
            }

            Rectangle IAttachedDisplay.Area 
            {
                get
                {
                    return InternalAttachedDisplay.Area;
                }
            }

            Rectangle IAttachedDisplay.WorkArea
            {
                get
                {
                    return InternalAttachedDisplay.WorkArea;
                }
            }

            Mode IAttachedDisplay.Mode
            {
                get
                {
                    return InternalAttachedDisplay.Mode;
                }
            }

            bool IAttachedDisplay.TestMode(ModeChange mode)
            {
                return InternalAttachedDisplay.TestMode(mode);
            }

            bool IAttachedDisplay.ChangeMode(ModeChange mode)
            {
                return InternalAttachedDisplay.ChangeMode(mode);
            }

            bool IAttachedDisplay.ChangeModeInRegistry(ModeChange mode)
            {
                return InternalAttachedDisplay.ChangeModeInRegistry(mode);
            }

            bool IAttachedDisplay.ReEnable()
            {
                return InternalAttachedDisplay.ReEnable();
            }

            void IAttachedDisplay.Detach()
            {
                InternalAttachedDisplay.Detach();
            }


            IMatroxAdapter IMatroxDisplay.MatroxAdapter
            {
                get
                {
                    // Reads through the lazily built Matrox view, without the Validate call that
                    // MatroxAttachedAdapter makes.
                    return InternalMatroxDisplay.MatroxAdapter;
                }
            }

            IMatroxAttachedAdapter IMatroxAttachedDisplay.MatroxAttachedAdapter
            {
                get
                {
                    // Throws ApplicationException if the display is no longer valid.
                    // MatroxAttachedAdapter.FromAdapter builds the adapter object anew on each
                    // read; it is not cached.
                    Validate(this);

                    return MatroxAttachedAdapter.FromAdapter(mDisplay.Adapter);
                }
            }

            /// <summary>
            /// Gives this typed as the interface, the form through which explicitly implemented
            /// members of this class can be reached from inside it.
            /// </summary>
            private IMatroxAttachedDisplay ThisIMatroxAttachedDisplay
            {
                get
                {
                    return this;
                }
            }

            private IAttachedDisplay InternalAttachedDisplay
            {
                get
                {
                    // Built on first use because the field is NonSerialized: after deserialization
                    // it is null and is recreated here from mDisplay.
                    if(mAttachedDisplay == null)
                        mAttachedDisplay = AttachedDisplay.FromDisplay(mDisplay);
                    return mAttachedDisplay;
                }
            }

            private IMatroxDisplay InternalMatroxDisplay
            {
                get
                {
                    // Same lazy pattern as InternalAttachedDisplay, using
                    // MatroxDisplay.FromDisplay.
                    if(mMatroxDisplay == null)
                        mMatroxDisplay = MatroxDisplay.FromDisplay(mDisplay);
                    return mMatroxDisplay;
                }
            }
        }
    }
}
