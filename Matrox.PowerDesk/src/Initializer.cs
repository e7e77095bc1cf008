using System;
using System.Reflection;
using Microsoft.Win32;
using System.Collections;
using Matrox.PowerDesk.Devices;

namespace Matrox.PowerDesk {
	/// <summary>
	/// PowerDesk PowerDeskRequiredVersion Assembly Attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class PowerDeskRequiredVersionAttribute : Attribute {
		private Version mVersion;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="version">Required PowerDesk version.</param>
		public PowerDeskRequiredVersionAttribute(string version) {
			// Accepts a text form with two to four dot-separated parts; any other text throws from
			// the Version constructor.
			mVersion = new Version(version);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="major">Major ersion of the required PowerDesk.</param>
		/// <param name="minor">Minor ersion of the required PowerDesk.</param>
		public PowerDeskRequiredVersionAttribute(int major, int minor) {
			mVersion = new Version(major, minor);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="major">Major ersion of the required PowerDesk.</param>
		/// <param name="minor">Minor ersion of the required PowerDesk.</param>
		/// <param name="build">Build ersion of the required PowerDesk.</param>
		public PowerDeskRequiredVersionAttribute(int major, int minor, int build) {
			mVersion = new Version(major, minor, build);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="major">Major ersion of the required PowerDesk.</param>
		/// <param name="minor">Minor ersion of the required PowerDesk.</param>
		/// <param name="build">Build ersion of the required PowerDesk.</param>
		/// <param name="revision">Revision ersion of the required PowerDesk.</param>
		public PowerDeskRequiredVersionAttribute(int major, int minor, int build, int revision) {
			mVersion = new Version(major, minor, build, revision);
		}

		/// <summary>
		/// Version.
		/// </summary>
		public Version Version {
			get {return mVersion;}
		}
	}

    /// <summary>
    /// Initializer class for monitor range manager 
    /// </summary>
    public class MonitorRangeManager : MarshalByRefObject, ILifetimePlugIn
    {

        #region Constructor
        /// <summary>
        /// Constructor for monitor range manager
        /// </summary>
        public MonitorRangeManager()
        {
        }
        #endregion

        #region ILifetimePlugIn Members 

        /// <summary>
        /// Initialize monitor range manager assembly.
        /// </summary>
        public bool Initialize()
        {
            return true;
        }

        /// <summary>
        /// Start monitor range manager assembly.
        /// </summary>
        public bool Start()
        {
            // Any failure is logged and Start still returns true, so a failed range setup never
            // stops the plug-in from loading.
            try
            {
                // Subscribing before the first range pass means devices added during that pass
                // still trigger a fresh pass.
                CustomSystemEvents.DeviceChanged += 
                    new CustomSystemEvents.DeviceChangedEventHandler(DeviceChangedHandler);
                PowerDeskCompatibleMonitor.SetAllMonitorRange();
            }
            catch(Exception ex)
            {
                Log.WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// Stop monitor range manager assembly.
        /// </summary>
        public void Stop()
        {
            CustomSystemEvents.DeviceChanged -= 
                new CustomSystemEvents.DeviceChangedEventHandler(DeviceChangedHandler);
        }

        /// <summary>
        /// Device changed handler subscribe the WM_DEVICE_CHANGED changed message.
        /// </summary>
        /// <param name="sender">standard convention</param>
        /// <param name="args">Event args </param>
        private void DeviceChangedHandler(object sender, CustomSystemEvents.DeviceChangedEventArgs args)
        {
            try
            {
                // Only device changes the operating system reports (a monitor added) reapply
                // ranges; the notifications PowerDesk raises itself are ignored.
                if (args.Notifier == CustomSystemEvents.DeviceChangedNotifier.OperatingSystem)
                {
                    PowerDeskCompatibleMonitor.SetAllMonitorRange();
                }
            }
            catch(Exception ex)
            {
                Log.WriteException(ex);
            }
        }
        #endregion
    }

	/// <summary>
	/// Static helpers only; the private constructor prevents instances.
	/// </summary>
	public sealed class ArrayAlgos {
		private ArrayAlgos() {

		}

		public static bool Equals(
			object[]		first,
			object[]		second) {

			// Two null arrays also compare as unequal here.
			if (first == null || second == null) {
				return false;
			}

			if (first.Length != second.Length) {
				return false;
			}

			bool elementsAreEqual = true;
			// The loop stops at the first unequal pair. A null element in first throws, while a
			// null in second simply compares unequal.
			for (int index = 0; index < first.Length && elementsAreEqual != false; index ++) {
				elementsAreEqual = first[index].Equals(second[index]);
			}

			return elementsAreEqual;
		}
	}

	/// <summary>
	/// Collection of helper methods dealing with operations on lists.
	/// </summary>
	public class ListAlgos {
		/// <summary>
		/// Sort the items in the List
		/// </summary>
		/// <param name="list">The ArrayList to be sorted</param>
		/// <returns>A new instance of ArrayList containing the indentically sorted objects as the source</returns>
		public static ArrayList Sort(ArrayList list) {
			// Insertion sort into a new list, O(n squared). Every item must implement IComparable
			// or the foreach cast throws.
			if (list == null)
				throw new ArgumentNullException("list");

			ArrayList	result = new ArrayList();

			foreach (IComparable item in list) {
				if (result.Count == 0) {
					result.Add(item);
					continue;
				}

				bool	inserted = false;
				for (int i = 0; i < result.Count; i++) {
					// Strict less-than puts an item after any equal items already placed, so equal
					// items keep their original order; for example 2a, 1, 2b gives 1, 2a, 2b.
					if (item.CompareTo(result[i]) < 0) {
						result.Insert(i, item);
						inserted = true;
						break;
					}
				}

				if (!inserted)
					result.Add(item);
			}
			return result;
		}

		/// <summary>
		/// Return a new ArrayList containing only a single copy of each object in the source.
		/// The source MUST be sorted before calling this method, this method does no sorting.
		/// </summary>
		/// <param name="sortedList">The list from which to extract unique items</param>
		/// <returns>A new ArrayList containing only unique indexes, the first instance of each unique object will be captured</returns>
		public static ArrayList UniqueFromSorted(ArrayList sortedList) {
			if (sortedList == null)
				throw new ArgumentNullException("sortedList");

			ArrayList	result = new ArrayList();
			for (int i = 0; i < sortedList.Count; i++) {
				// Only the last kept item is compared, so duplicates are removed only when they
				// sit next to each other; for example 1, 2, 1 stays 1, 2, 1.
				if (result.Count == 0 || !object.Equals(result[result.Count-1], sortedList[i]))
					result.Add(sortedList[i]);
			}
			return result;
		}

		/// <summary>
		/// Return a new ArrayList containing only a single copy of each object in the source
		/// </summary>
		/// <param name="list">The list from which unique items will be extracted</param>
		/// <returns>New instance of an ArrayList containing only unique objects</returns>
		public static ArrayList Unique(ArrayList list) {
			if (list == null)
				throw new ArgumentNullException("list");

			ArrayList	result = new ArrayList();
			// Each item is checked against every kept item, O(n squared), and the first occurrence
			// wins. A null item is kept but makes any later comparison throw.
			foreach (object item in list) {
				bool	unique = true;
				foreach (object uniqueItem in result) {
					if (uniqueItem.Equals(item)) {
						unique = false;
						break;
					}
				}

				if (unique)
					result.Add(item);
			}
			return result;
		}

        /// <summary>
        /// Return a new ArrayList containing only a single copy of each object in the source
        /// </summary>
        /// <param name="list">The list from which unique items will be extracted</param>
        /// <returns>New instance of an ArrayList containing only unique objects</returns>
        public static ArrayList Unique(object[] list) {
            if (list == null)
                throw new ArgumentNullException("list");

            // An empty input returns a new empty list; the loop below would give the same result.
            if (list.Length == 0) {
                return new ArrayList();
            }

            ArrayList result = new ArrayList();
            foreach (object item in list) {
                bool unique = true;
                foreach (object uniqueItem in result) {
                    if (uniqueItem.Equals(item)) {
                        unique = false;
                        break;
                    }
                }

                if (unique)
                    result.Add(item);
            }
            return result;
        }
	}
}
