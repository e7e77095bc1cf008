/*
 * Times nested code sections with the Win32 high-resolution performance counter and records them
 * as a TreeNode tree. The static Profiler methods all forward to one ProfilerInstance, which is
 * fetched once through Singleton.GetInstance and cached in sInstance. OpenStamp adds a child under
 * the current node, stores its start count in Tag and descends into it. CloseStamp appends the
 * elapsed seconds to that node's text and climbs back to its parent. Stamps must be opened and
 * closed in matched pairs, and the tree is reported only once every open stamp has closed.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Matrox.PowerDesk
{
	public class Profiler
	{
		class ProfilerInstance : System.MarshalByRefObject
		{

			[ DllImport( "KERNEL32" ) ]
			static private extern bool QueryPerformanceCounter(ref Int64 lpPerformanceCount);

			[ DllImport( "KERNEL32" ) ]
			static private extern bool QueryPerformanceFrequency(ref Int64 lpFrequency);
				
			/// <summary>
			///  Members
			/// </summary>
			TreeNode					mCurrentNode = null;
			TreeNode					mRootNode = new TreeNode("Profiler");

			public override Object InitializeLifetimeService()
			{
				// Returning null designates an infinite lease
				return null;
			}

			#region Public Methods
			public void OpenStamp(string label)
			{
				// open a new node, and set it as mCurrentNode
				Int64 counter				= 0;
				QueryPerformanceCounter( ref counter );

				// The first stamp after creation or Clear also stamps the root with the same
				// count. The root's total therefore runs from here to the last close, and later
				// stamps leave it alone.
				if( mCurrentNode == null)
				{
					mCurrentNode			= mRootNode;
					mCurrentNode.Tag		= counter;
				}

				TreeNode newNode			= new TreeNode(label);
				newNode.Tag					= counter;
				mCurrentNode.Nodes.Add( newNode );
				mCurrentNode			= newNode;
			}

			public void CloseStamp()
			{
				// close the mCurrentNode and set the parent node as mCurrentNode.
				Int64 counter				= 0;
				QueryPerformanceCounter( ref counter );

				Int64 counterFreq				= 0;
				QueryPerformanceFrequency( ref counterFreq );

				double freq						= counterFreq;
				// Elapsed seconds are (now - start count) / frequency. For example, start
				// 1,000,000, now 1,500,000 and frequency 10,000,000 give 0.050000.
				String str						= String.Format("{0:f6}", (double)(counter - (Int64)mCurrentNode.Tag ) / freq );
				mCurrentNode.Text				= mCurrentNode.Text + " [" + str + "]";

				mCurrentNode					= mCurrentNode.Parent;
				// Returning to the root rewrites its text with the total time since the first
				// stamp.
				if(mCurrentNode == mRootNode)
				{
					str							= String.Format("{0:f6}", (double)(counter - (Int64)mCurrentNode.Tag ) / freq );
					mCurrentNode.Text			= "Profiler [" + str + "]";
				}
			}

			/// <summary>
			/// Non-null only when every opened stamp has closed. Before any stamp, after Clear, or
			/// while a stamp is still open, it returns null.
			/// </summary>
			public TreeNode Result
			{
				get
				{
					TreeNode retval;
					if(mCurrentNode == mRootNode)
						retval					= mRootNode;
					else
						retval					= null;
					return retval;
				}
			}
		
			public void Clear()
			{
				mRootNode						= new TreeNode("Profiler");
				mCurrentNode					= null;
			}

			#endregion
		}
		
		static ProfilerInstance sInstance = null;

		#region Public methods
		public static void OpenStamp(string label)
		{
			GetInstance().OpenStamp(label);
		}

		public static void CloseStamp()
		{
			GetInstance().CloseStamp();
		}

		public static void ShowReport()
		{
			using( FormResults newWindow	= new FormResults(GetInstance().Result) )
				newWindow.ShowDialog();		// Show modal dialog
		}

		public static void Clear()
		{
			GetInstance().Clear();
		}
		#endregion

		#region Internal methods
		private static ProfilerInstance GetInstance()
		{
			if(sInstance == null)
			{
				String uri						= "ProfilerInstance";
				SingletonCreator del			= new SingletonCreator( CreateProfiler );
				Object[] args					= new Object[1];
				sInstance						= (ProfilerInstance) Singleton.GetInstance(uri, del, args);
			}
			return sInstance;
		}

		public static System.MarshalByRefObject CreateProfiler(object[] args)
		{
			return new ProfilerInstance();
		}

		#endregion
	}
}
