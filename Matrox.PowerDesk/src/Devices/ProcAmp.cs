/*
 * Exposes an adapter's picture adjustments as IProcAmp objects. The static methods probe each
 * ProcAmpType value for a category with a GetProcAmp escape on the adapter's display, and wrap
 * each type reporting Supported in a private IProcAmpImpl. That wrapper stores only the adapter,
 * category and type. Every property read sends a new GetProcAmp escape, and writing Current sends
 * a SetProcAmp escape, so nothing is cached.
 */
using System;
using Collections = System.Collections;

using Matrox.PowerDesk.Escapes;

namespace Matrox.PowerDesk.Devices
{
    /// <summary>
    /// Class representing a Matrox PowerWall ProcAmp.
    /// </summary>
    public sealed class ProcAmp
    {
        /// <summary>
        /// Private so the class only serves as a holder for the static lookup methods.
        /// </summary>
        private ProcAmp()
        {
            // no instances allowed.
        }

        /// <summary>
        /// Returns one IProcAmp per ProcAmpType supported for the category, in the order
        /// Enum.GetValues yields the types (ascending by value); when none is supported the result
        /// is an empty array, not null.
        /// </summary>
        public static IProcAmp[] GetSupported(IPowerDeskCompatibleAdapter adapter, ProcAmpCategory category)
        {
            if (adapter == null)
            {
                throw new ArgumentNullException("adapter");
            }

            // find all supported.
            Collections.ArrayList procAmps = new Collections.ArrayList();
            GetProcAmp escape;

            foreach (ProcAmpType procAmpType in Enum.GetValues(typeof(ProcAmpType)))
            {
                escape = new GetProcAmp(adapter.SafeDisplay.Name, 0, (int)category, (int)procAmpType);
                if (escape.Supported)
                {
                    // The wrapper reads no values when created; each query happens later through
                    // its properties.
                    procAmps.Add(new IProcAmpImpl(adapter, category, procAmpType));
                }
            }

            // convert to array.
            return (IProcAmp[])procAmps.ToArray(typeof(IProcAmp));
        }

        /// <summary>
        /// Probes each ProcAmpType in the category with a GetProcAmp escape and collects a wrapper
        /// for each whose Supported flag is set; a null adapter throws before any escape is sent.
        /// </summary>
        public static IProcAmp[] GetAdjustable(IPowerDeskCompatibleAdapter adapter, ProcAmpCategory category)
        {
            if (adapter == null)
            {
                throw new ArgumentNullException("adapter");
            }

            Collections.ArrayList procAmps = new Collections.ArrayList();
            GetProcAmp escape;

            foreach (ProcAmpType procAmpType in Enum.GetValues(typeof(ProcAmpType)))
            {
                escape = new GetProcAmp(adapter.SafeDisplay.Name, 0, (int)category, (int)procAmpType);
                if (escape.Supported)
                {
                    procAmps.Add(new IProcAmpImpl(adapter, category, procAmpType));
                }
            }

            // convert to array.
            return (IProcAmp[])procAmps.ToArray(typeof(IProcAmp));
        }

        /// <summary>
        /// Binds an adapter, category and type so callers can query or change one adjustment
        /// without building escapes themselves.
        /// </summary>
        private class IProcAmpImpl : IProcAmp
        {
            private ProcAmpCategory mCategory;
            private ProcAmpType mType;
            private IPowerDeskCompatibleAdapter mAdapter;

            /// <summary>
            /// A null adapter is rejected up front because every property dereferences
            /// mAdapter.SafeDisplay.
            /// </summary>
            public IProcAmpImpl(IPowerDeskCompatibleAdapter adapter, ProcAmpCategory category, ProcAmpType type)
            {
                if (adapter == null)
                {
                    throw new ArgumentNullException("adapter");
                }
                mCategory = category;
                mType = type;
                mAdapter = adapter;
            }

            ProcAmpType IProcAmp.Type
            {
                get
                {
                    return mType;
                }
            }

            ProcAmpCategory IProcAmp.Category
            {
                get
                {
                    return mCategory;
                }
            }

            int IProcAmp.Current
            {
                get
                {
                    // A fresh escape per read, so reading Current and then Minimum makes two
                    // separate queries and may reflect changes made in between.
                    GetProcAmp escape = new GetProcAmp(mAdapter.SafeDisplay.Name, 0, (int)mCategory, (int)mType);
                    return escape.ProcAmp.Current;
                }

                set
                {
                    // The value is passed on unchanged; nothing here clamps it to Minimum/Maximum
                    // or rounds it to Increment.
                    SetProcAmp escape = new SetProcAmp(mAdapter.SafeDisplay.Name, 0, (int)mCategory, (int)mType);
                    escape.ProcAmp = value;
                    escape.Apply();
                }
            }

            int IProcAmp.Default
            {
                get
                {
                    GetProcAmp escape = new GetProcAmp(mAdapter.SafeDisplay.Name, 0, (int)mCategory, (int)mType);
                    return escape.ProcAmp.Default;
                }
            }

            int IProcAmp.Minimum
            {
                get
                {
                    GetProcAmp escape = new GetProcAmp(mAdapter.SafeDisplay.Name, 0, (int)mCategory, (int)mType);
                    return escape.ProcAmp.Minimum;
                }
            }

            int IProcAmp.Maximum
            {
                get
                {
                    GetProcAmp escape = new GetProcAmp(mAdapter.SafeDisplay.Name, 0, (int)mCategory, (int)mType);
                    return escape.ProcAmp.Maximum;
                }
            }

            int IProcAmp.Increment
            {
                get
                {
                    GetProcAmp escape = new GetProcAmp(mAdapter.SafeDisplay.Name, 0, (int)mCategory, (int)mType);
                    return escape.ProcAmp.Increment;
                }
            }
        }
    }
}
