/*
 * Shows a notification-area icon whose context menu is rebuilt from discovered plug-in items on
 * every mouse press. Initialize subscribes to display and setting change events, Start binds a
 * hidden control to the current thread and then sets up the icon, and Stop hides the icon and
 * unsubscribes. Visibility needs the saved preference, at least one compatible adapter and the
 * admin-only policy to allow it. Changes arriving on other threads are passed to the icon's
 * thread. The menu lists plug-ins sorted by an order attribute, with separators between families,
 * and a double-click activates the item flagged as default.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using Matrox.PowerDesk;
using Matrox.PowerDesk.Plugins;
using Matrox.PowerDesk.Settings;
using Matrox.PowerDesk.Devices;
using Matrox.ResourceManagement;

namespace Matrox.PowerDesk.QuickDesk
{
    public class QuickDeskPlugin : MarshalByRefObject, ILifetimePlugIn, IQuickDeskIcon
    {
        private ContextMenu mContextMenu = new ContextMenu ();
        private NotifyIcon mIcon = new System.Windows.Forms.NotifyIcon();
        // Created by Start, on the thread that owns the icon's window
        private Control mIconThread = new Control ();
        private IQuickDeskPlugIn[] mAddedPlugins;

        /// <summary>
        /// Set to the last item flagged default while building the menu; it is never reset to null,
        /// so an item from an earlier build stays the default if a later build flags none.
        /// </summary>
        private IQuickDeskItem mDefaultItem;

        bool ILifetimePlugIn.Initialize ()
        {
            CustomSystemEvents.DisplayChanged += new EventHandler (DisplayChanged);
            SettingsEvents.SettingChanged += new EventHandler (SettingsChanged);
            return true;
        }
        
        bool ILifetimePlugIn.Start ()
        {
            // Reading Handle binds the control to this thread, so InvokeRequired in SetIconVisible
            // is true on other threads and BeginInvoke has a window to post to.
            IntPtr handle = mIconThread.Handle;  // make sure the handle is created

            this.mIcon.Icon = 
                SolvitraResourceReader.ReadIcon
                    (Assembly.GetExecutingAssembly(), "Matrox.ico");

            mIcon.Text = StaticManagers.StringManager.GetString ("QuickDesk.Icon.Caption");
            // The menu starts empty and is filled on each mouse press; the visibility below goes
            // through the interface setter, so the preference is written back and the adapter and
            // policy checks apply.
            mIcon.ContextMenu = mContextMenu;

            ((IQuickDeskIcon) this).Visible =
                (bool) UserSettings.SettingsEditor.GetSetting
                ("QuickDesk.ShowIcon", true);

            mIcon.MouseDown += new MouseEventHandler (MouseDownHandler);
            mIcon.DoubleClick += new EventHandler (MouseDoubleClickHandler);
            return true;
        }

        void ILifetimePlugIn.Stop()
        {
            mIcon.Visible = false;
            // Removing a freshly created delegate works because removal matches on target and
            // method, not on the instance.
            CustomSystemEvents.DisplayChanged -= new EventHandler (DisplayChanged);
            SettingsEvents.SettingChanged -= new EventHandler (SettingsChanged);
        }

        bool IQuickDeskIcon.Visible
        {
            get
            {
                return mIcon.Visible;
            }

            set
            {
                // The preference is saved before the adapter check, so the user's choice persists
                // even while no adapter forces the icon hidden.
                UserSettings.SettingsEditor.SetSetting ("QuickDesk.ShowIcon", value);

                // Example: true with zero adapters becomes false; false stays false without
                // counting adapters.
                if (value)
                    value = (PowerDeskCompatibleAdapter.All.Length > 0);
                    
                SetIconVisible (value && UIShouldBeDisplayed);
            }
        }

        /* Returns false if the plugin isn't visible because of admin policy
            (Matrox.UIAvailableForAdminOnly)*/
        private bool UIShouldBeDisplayed
        {
            get
            {
                bool isVisible = false;
                bool isAdmin = EnvironmentEx.CurrentUser.IsAdministrator;
                // Only a stored value of 1 restricts the icon; an absent setting reads as 0. A
                // non-admin with 1 gets false, an admin always gets true.
                bool adminOnlyUI = ((int)UserSharedSettings.AdminDefaultSettingsEditor.GetSetting ("Matrox.UIAvailableForAdminOnly", 0) == 1);
                isVisible = isAdmin || !adminOnlyUI;
                return isVisible;
            }
        }

        /// <summary>
        /// A display change may add or remove adapters, so the saved preference is pushed back
        /// through the setter to re-run the adapter and policy checks.
        /// </summary>
        private void DisplayChanged (object sender, EventArgs args)
        {
            ((IQuickDeskIcon) this).Visible =
                (bool) UserSettings.SettingsEditor.GetSetting
                ("QuickDesk.ShowIcon", true);
        }

        /// <summary>
        /// A changed setting (the saved preference or the admin-only policy) is applied to the
        /// icon. The preference is only read here: saving it as the Visible setter does would
        /// raise this event again.
        /// </summary>
        private void SettingsChanged (object sender, EventArgs args)
        {
            bool value = (bool) UserSettings.SettingsEditor.GetSetting ("QuickDesk.ShowIcon", true);
            SetIconVisible (value && (PowerDeskCompatibleAdapter.All.Length > 0) && UIShouldBeDisplayed);
        }

        private delegate void SetIconVisibleHandler (bool visible);

        /// <summary>
        /// Settings and display changes arrive on other threads; the icon is shown or hidden on the
        /// thread that started the plug-in, which owns its window (under Mono, hiding it from
        /// another thread never returns).
        /// </summary>
        private void SetIconVisible (bool visible)
        {
            // BeginInvoke does not wait; the posted call re-enters this method on the icon's
            // thread, where InvokeRequired is false and the else branch runs.
            if (mIconThread.InvokeRequired)
                mIconThread.BeginInvoke (new SetIconVisibleHandler (SetIconVisible), new object[] {visible});
            else
                mIcon.Visible = visible;
        }

        private void MouseDownHandler (Object sender, MouseEventArgs args)
        {
            // The old menu is disposed and a fresh one assigned to both the field and the icon, so
            // items from earlier presses do not pile up.
            mContextMenu.Dispose();
            mIcon.ContextMenu = mContextMenu = new ContextMenu ();

            mAddedPlugins = AddPluginsToQuickDeskMenu (PowerDeskPlugins.Plugins);
        }

        private void MouseDoubleClickHandler (Object sender, EventArgs args)
        {
            if (mDefaultItem != null)
                mDefaultItem.Activate();
        }

        private IQuickDeskPlugIn[] AddPluginsToQuickDeskMenu (Assembly[] plugins)
        {
            ArrayList addedPlugins = new ArrayList ();
            
            // With no assemblies the search is skipped and an empty array is returned.
            if (plugins.Length > 0)
            {
                Type[] pluginTypes =
                    PluginFinder.GetTypesByInterface
                    (plugins, typeof (IQuickDeskPlugIn));

                object[] pluginInstances =
                    PluginInstances.GetPlugins (pluginTypes);

                IQuickDeskPlugIn[] sorted =
                    SortPlugins (pluginInstances);

                // oldFamily holds the family of the last plug-in that added items, so plug-ins
                // without items never cause a separator. Example: families A, A with no items, B
                // gives A's items, a separator, then B's items; a plug-in with no family after A
                // gets a separator, but the next plug-in after it does not.
                string family = "";
                string oldFamily = family;
                foreach (IQuickDeskPlugIn plugin in sorted)
                {
                    family = GetPluginFamily (plugin);
                    
                    if (plugin.Items.Length > 0)
                    {
                        if (oldFamily != "" && 
                            family != oldFamily)
                        {
                            mContextMenu.MenuItems.Add (new MenuItem("-"));
                        }

                        addedPlugins.Add (plugin);
                        MenuItem[] items = AddItems (plugin.Items);
                        mContextMenu.MenuItems.AddRange (items);
                        oldFamily = family;
                    }
                }
            }
            
            // The typed ToArray gives an IQuickDeskPlugIn array, empty when nothing was added.
            return (IQuickDeskPlugIn[])addedPlugins.ToArray (typeof (IQuickDeskPlugIn));
        }

        /// <summary>
        /// Recursion builds each item's sub-items first, so a flagged parent is checked after its
        /// children and overrides them as default; among siblings the later flagged one wins.
        /// </summary>
        public MenuItem[] AddItems (IQuickDeskItem[] items)
        {
            ArrayList menuItems = new ArrayList ();
            foreach (IQuickDeskItem item in items)
            {
                MenuItem[] children = AddItems (item.SubItems);
                // A separate object per item lets each Click handler carry its own item.
                MenuItemActivation activation =
                    new MenuItemActivation (item);
                    
                MenuItem menuItem = new MenuItem (item.Name, children);
                Attribute[] attribs = Attribute.GetCustomAttributes (item.GetType());
                foreach (Attribute attrib in attribs)
                {
                    DefaultItemAttribute defattrib = attrib as DefaultItemAttribute;
                    if (defattrib != null && defattrib.GetDefaultItem())
                    {
                        mDefaultItem = item;
                        break;
                    }
                }
                
                // Add a closure to generat event
                menuItem.Click += new EventHandler (activation.ActivateItem);
                // Checked and Enabled are copied at build time; later changes show only after the
                // next mouse press rebuilds the menu.
                menuItem.Checked = item.Checked;
                menuItem.Enabled = item.Enabled;
                
                menuItems.Add (menuItem);
            }

            return (MenuItem[])menuItems.ToArray (typeof (MenuItem));
        }
        
        /// <summary>
        /// Insertion sort by the order attribute, with 0 when the attribute is absent; each plug-in
        /// goes before the first entry whose order is equal or greater. Example: A(1), B(0), C(1)
        /// gives [A], then [B, A], then [B, C, A], so equal orders end up in reverse discovery
        /// order.
        /// </summary>
        private IQuickDeskPlugIn[]
        SortPlugins
        (object[] pluginInstances)
        {
            ArrayList sortedList = new ArrayList ();
            foreach (IQuickDeskPlugIn plugin in pluginInstances)
            {
                Attribute[] attribs = Attribute.GetCustomAttributes (plugin.GetType());
                float order = 0.0f;
                float otherOrder = 0.0f;
                int index = 0;

                foreach (Attribute attrib in attribs)
                {
                    // With several order attributes, the last one read is used.
                    if (attrib is QuickDeskOrderAttribute)
                        order = ((QuickDeskOrderAttribute)attrib).Order;
                }
                
                foreach (object listitem in sortedList)
                {
                    attribs = Attribute.GetCustomAttributes (listitem.GetType());
                    otherOrder = 0.0f;
                    foreach (Attribute attrib in attribs)
                    {
                        if (attrib is QuickDeskOrderAttribute)
                            otherOrder = ((QuickDeskOrderAttribute)attrib).Order;
                    }
                    if (order <= otherOrder)
                        break;
                    index++;
                }
                sortedList.Insert (index, plugin);
            }
            return (IQuickDeskPlugIn[])sortedList.ToArray (typeof (IQuickDeskPlugIn));
        }

        private string GetPluginFamily (IQuickDeskPlugIn plugin)
        {
            Attribute[] attribs = Attribute.GetCustomAttributes (plugin.GetType());

            foreach (Attribute attrib in attribs)
            {
                // The first family attribute found decides; "" when there is none, which the menu
                // builder treats as no family.
                if (attrib is FamilyAttribute)
                    return ((FamilyAttribute)attrib).GetFamily();
            }
            return "";
        }

    }//public class QuickDeskPlugin

    /// <summary>
    /// Holds one item so a menu entry's Click handler can activate it.
    /// </summary>
    internal class MenuItemActivation
    {
        IQuickDeskItem mItem;
        public MenuItemActivation (IQuickDeskItem item)
        {
            mItem = item;
        }

        public void ActivateItem (Object sender, EventArgs e)
        {
            mItem.Activate();
        }
    }//internal class MenuItemActivation

    class StaticManagers
    {
        /// <summary>
        /// Resolves strings such as the icon caption from the named resource set in this assembly.
        /// </summary>
        public static System.Resources.ResourceManager StringManager =
             new System.Resources.ResourceManager("Matrox.PowerDesk.QuickDesk.Strings", Assembly.GetExecutingAssembly());

    }//class StaticManagers

}//namespace Matrox.PowerDesk.QuickDesk
