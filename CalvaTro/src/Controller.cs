/*
 * Acts as the host framework behind the main form: it reads an XML configuration through a
 * data-loader service, turns each configured page and page part into a PageData entry, and routes
 * requests, selection and menu actions to those entries by string ID. Plugin pages and parts start
 * unloaded, and each is loaded from its DLL the first time FindPage or FindPagePart is asked to
 * initialize it. Pages without a DLL become PagesControl containers when the lists are built. The
 * static findCriteria field carries the ID being searched from each lookup into the List.Find
 * predicates. Initialize must succeed before pages, the menu or the status bar are used, because
 * it supplies the form, resources and settings they read.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Xml.XPath;
using System.Windows.Forms;
using CalvaTro.Data;
using CalvaTro.Services;
using CalvaTro.UI;
using GarreNo;

namespace CalvaTro
{
    internal class Controller : IFramework
    {
        /// <summary>
        /// Filled as an out value by LoadData; BuildData and BuildMainMenu read its Configuration,
        /// so both need a successful LoadData first.
        /// </summary>
        Settings settings;
        FrmMain mainForm;
        /// <summary>
        /// Top-level and nested pages in configuration order; searched before pagesParts when a
        /// request is routed.
        /// </summary>
        List<PageData> pagesList;
        /// <summary>
        /// Page parts, which are only ever loaded through the plugin path and are selected through
        /// their parent page.
        /// </summary>
        List<PageData> pagesParts;
        IProductInformation productInformation;
        private ResourceManager resourceManager;
        private IAppInitializer applicationInitializer;
        /// <summary>
        /// Store shared by plugins through SetSharedObject and GetSharedObject; a repeated key
        /// replaces the earlier value.
        /// </summary>
        Dictionary<string, object> sharedObjects;

        ServicesManager servicesManager;

        /// <summary>
        /// Set to the wanted ID right before each List.Find call and read by FindPageByIdPredicate,
        /// so it holds the last ID searched by any Controller.
        /// </summary>
        static string findCriteria;

        public Controller(IProductInformation productInformation)
        {
            // Going through the ServicesManager property here creates the manager, which
            // InitializePage later reads through the field directly without the lazy check.
            this.RegisterServices();

            this.pagesList = new List<PageData>();
            this.pagesParts = new List<PageData>();
            this.productInformation = productInformation;
            this.sharedObjects = new Dictionary<string, object>();
        }

        /// <summary>
        /// Returns false when the configuration file cannot be loaded, leaving the pages unbuilt
        /// and pagesControl without a framework.
        /// </summary>
        public bool Initialize(FrmMain mainForm, ResourceManager resManager, IAppInitializer applicationInitializer)
        {
            LANDETROLog.LogEntry(LANDETROLogType.Info, "Initializing...");
            this.mainForm = mainForm;
            // Stored before BuildData because loading page icons reads resources from this
            // manager.
            this.resourceManager = resManager;
            this.applicationInitializer = applicationInitializer;

            LANDETROLog.LogEntry(LANDETROLogType.Info, "Loading configuration file...");
            if (this.LoadData() == false)
                return false;

            LANDETROLog.LogEntry(LANDETROLogType.Info, "Loading plugins...");
            this.BuildData();

            this.mainForm.pagesControl.Framework = this;
            LANDETROLog.LogEntry(LANDETROLogType.Info, "Initialized successfully.");

            return true;
        }

        #region Service Management

        /// <summary>
        /// Creates the manager on first access; the constructor's RegisterServices is that first
        /// access.
        /// </summary>
        public ServicesManager ServicesManager
        {
            get
            {
                if (this.servicesManager == null)
                    this.servicesManager = new ServicesManager();

                return this.servicesManager;
            }
        }

        #endregion

        /// <summary>
        /// Looks only among page parts and loads the part's plugin if it is not loaded yet; returns
        /// null for an unknown ID.
        /// </summary>
        public PageControl GetPagePart(string id)
        {
            return FindPagePart(id);
        }

        #region Request/Respond Management

        public object SendRequest(string senderId, string recipientId, string method, bool bringToFront, params object[] list)
        { return SendRequest(senderId, recipientId, method, bringToFront, true, list); }

        /// <summary>
        /// Pages are searched before page parts, so if a page and a part share an ID, the page gets
        /// the request. The result is whatever the recipient's OnRequest returns, and is also null
        /// when no PageControl with the ID exists.
        /// </summary>
        public object SendRequest(string senderId, string recipientId, string method, bool bringToFront, bool loadPlugin, params object[] list)
        {
            LANDETROLog.LogEntry(LANDETROLogType.Info, "Sending request '{2}' from '{0}' to '{1}'", senderId, recipientId, method);

            // SelectPage looks the page up with loading enabled, so bringing it to front loads the
            // plugin even when loadPlugin is false.
            if (bringToFront == true)
                SelectPage(recipientId);

            Control control = FindPage(recipientId, loadPlugin);
            if (control != null && control is PageControl)
                return (control as PageControl).OnRequest(senderId, method, list);

            control = FindPagePart(recipientId, loadPlugin);
            if (control != null && control is PageControl)
                return (control as PageControl).OnRequest(senderId, method, list);

            LANDETROLog.LogEntry(LANDETROLogType.Info, "The recipient with the ID {0} was not found", recipientId);
            return null;
        }

        /// <summary>
        /// Reaches only entries that are already loaded and whose control is a PageControl; it
        /// never loads a plugin. An exception from one recipient is logged and the loop goes on to
        /// the next one.
        /// </summary>
        public void BroadcastRequest(string senderId, string method, params object[] list)
        {
            string logInfo = "Broadcasting request '{0}' from '{1}'...";
            LANDETROLog.LogInfo(logInfo, method, senderId);

            foreach (PageData page in this.pagesList)
            {

                if (page.IsInitialized == true && page.Control is PageControl)
                {
                    logInfo = "Sending request to {0}";
                    LANDETROLog.LogInfo(logInfo, (page.Control as PageControl).ID);

                    try
                    {
                        (page.Control as PageControl).OnRequest(senderId, method, list);
                    }
                    catch (Exception exp)
                    {
                        LANDETROLog.LogError(exp.Message);
                    }
                }
            }
            // Page parts receive the broadcast after all pages.
            foreach (PageData page in this.pagesParts)
            {

                if (page.IsInitialized == true && page.Control is PageControl)
                {
                    logInfo = "Sending request to {0}";
                    LANDETROLog.LogInfo(logInfo, (page.Control as PageControl).ID);

                    try
                    {
                        (page.Control as PageControl).OnRequest(senderId, method, list);
                    }
                    catch (Exception exp)
                    {
                        LANDETROLog.LogError(exp.Message);
                    }
                }
            }
            LANDETROLog.LogInfo("Broadcasting done.");
        }

        #endregion

        public void SetStatusBar(string text, int progress, bool marquee)
        {
            this.mainForm.SetStatus(text, progress, marquee);
        }

        public void ShowBottomNoteBar(string text, BottomNoteType type, EventHandler handler)
        {
            this.mainForm.ShowBottomNoteBar(text, type, handler);
        }

        public void SetSharedObject(string key, object value)
        {
            this.sharedObjects[key] = value;
        }

        /// <summary>
        /// A missing key or a null key is caught and comes back as null, the same as a key stored
        /// with a null value.
        /// </summary>
        public object GetSharedObject(string key)
        {
            try
            {
                return this.sharedObjects[key];
            }
            catch
            {
                return null;
            }
        }

        #region Prepare data

        private void RegisterServices()
        {
            this.ServicesManager.RegisterService(typeof(DataLoaderService));
            this.ServicesManager.RegisterService(typeof(PluginLoaderService));
            this.ServicesManager.RegisterService(typeof(CheckForUpdatesService));
        }

        /// <summary>
        /// The configuration path is DataPath followed by the fixed file name; the loader's boolean
        /// result decides whether Initialize goes on.
        /// </summary>
        private bool LoadData()
        {
            DataLoaderService loader = (DataLoaderService)this.ServicesManager.GetService(typeof(DataLoaderService));
            return loader.LoadData(productInformation.DataPath + @"\toolcfg_frameworkConfig.xml", out settings);
        }

        /// <summary>
        /// Clearing first means a second call rebuilds both lists instead of appending duplicates.
        /// </summary>
        private void BuildData()
        {
            this.pagesList.Clear();
            this.pagesParts.Clear();

            PluginLoaderService pluginLoader = (PluginLoaderService)this.ServicesManager.GetService(typeof(PluginLoaderService));

            PageData data;
            foreach (SettingsConfigurationModule module in settings.Configuration.Pages)
            {
                // A page with a DLL becomes an unloaded plugin entry; one without a DLL becomes a
                // container page built on the spot.
                if (!string.IsNullOrEmpty(module.dll))
                {
                    data = BuildPageData(module, pluginLoader);
                    this.pagesList.Add(data);
                }
                else //Create a main page instead
                    this.pagesList.Add(CreateMainPage(module.id, module.caption, module.icon));
            }

            // Page parts are never turned into container pages, even when their DLL name is empty.
            foreach (SettingsConfigurationModule module in settings.Configuration.PageParts)
            {
                data = BuildPageData(module, pluginLoader);
                this.pagesParts.Add(data);
            }
        }

        /// <summary>
        /// Builds only the metadata; the entry stays unloaded with no control until InitializePage
        /// runs for it.
        /// </summary>
        private PageData BuildPageData(SettingsConfigurationModule module, PluginLoaderService loaderService)
        {
            LANDETROLog.LogEntry(LANDETROLogType.Info, ">> " + module.dll);
            PageData data = new PageData();
            data.BasicData.ID = module.id;
            data.BasicData.Caption = module.caption;
            data.BasicData.ParentID = module.parent;
            data.PageControl = null;
            data.IsInitialized = false;
            data.PageDll = module.dll;

            if (!string.IsNullOrEmpty(module.icon))
                data.BasicData.Icon = LoadIcon(module.icon);
            return data;
        }

        /// <summary>
        /// Returns null when the resource name is unknown; the cast throws if the resource exists
        /// but is not an Icon.
        /// </summary>
        private Icon LoadIcon(string name)
        {
            object iconObj = this.resourceManager.GetObject(name);
            return (Icon)iconObj;
        }

        /// <summary>
        /// Creates a main page as this page is not provided by a plugin
        /// but is a frameworks element
        /// </summary>
        private PageData CreateMainPage(string id, string caption, string icon)
        {
            PagesControl control = new PagesControl();
            control.IsMainBar = false;
            control.Framework = this;
            control.Caption = caption;
            control.ID = id;
            
            PageData data = new PageData();
            data.BasicData.ID = id;
            data.BasicData.Caption = caption;
            // Marked initialized so FindPage never tries to load a plugin for this entry. ParentID
            // is not set here.
            data.IsInitialized = true;
            data.PageDll = "";
            data.PagesControl = control;
            if (!string.IsNullOrEmpty(icon))
                data.BasicData.Icon = LoadIcon(icon);

            return data;
        }

        /// <summary>
        /// A failed load still marks the entry initialized, so later lookups return a null control
        /// instead of retrying the load. The plugin path is HomePath, a backslash and the
        /// configured DLL name.
        /// </summary>
        private void InitializePage(PageData page)
        {
            LANDETROLog.LogEntry(LANDETROLogType.Info, "Loading plugin {0}...", page.PageDll);

            PluginLoaderService loaderService = servicesManager.GetService(typeof(PluginLoaderService)) as PluginLoaderService;
            page.PageControl = loaderService.LoadPlugin(productInformation.HomePath + @"\" + page.PageDll);
            if (page.PageControl != null)
            {
                // Wiring the framework, ID and parent ID lets the plugin send requests back and
                // lets SelectPage find its container.
                page.PageControl.Framework = this;
                page.PageControl.ID = page.BasicData.ID;
                page.PageControl.MainPageId = page.BasicData.ParentID;
                LANDETROLog.LogEntry(LANDETROLogType.Info, "Plugin initialized.");
            }
            else
                LANDETROLog.LogEntry(LANDETROLogType.Info, "Plugin failed to initialize.");
            page.IsInitialized = true;
        }

        #endregion

        #region Page and page part management

        public List<BasicPageData> GetPages()
        { return GetPages(null); }

        /// <summary>
        /// Matches ParentID with string equality, so the overload without an argument returns only
        /// entries whose ParentID is null; an empty ParentID does not match null.
        /// </summary>
        public List<BasicPageData> GetPages(string mainPageId)
        {
            List<BasicPageData> list = new List<BasicPageData>();

            foreach (PageData page in pagesList)
            {
                if (page.BasicData.ParentID == mainPageId)
                {
                    list.Add(page.BasicData);
                }
            }

            return list;
        }

        public Control FindPage(string id)
        { return FindPage(id, true); }

        /// <summary>
        /// Returns null for an unknown ID; with initialize false, an unloaded plugin page is
        /// returned without being loaded.
        /// </summary>
        public Control FindPage(string id, bool initialize)
        {
            findCriteria = id;
            PageData page = this.pagesList.Find(FindPageByIdPredicate);

            if (page != null)
            {
                if (initialize && !page.IsInitialized)
                {
                    InitializePage(page);
                }
                return page.Control;
            }
            else
                return null;
        }

        public PageControl FindPagePart(string id)
        { return this.FindPagePart(id, true); }

        public PageControl FindPagePart(string id, bool initialize)
        {
            findCriteria = id;
            PageData page = this.pagesParts.Find(FindPageByIdPredicate);
            if (page != null)
            {
                if (initialize && !page.IsInitialized)
                {
                    InitializePage(page);
                }
                return page.PageControl;
            }
            else
                return null;
        }

        /// <summary>
        /// For a nested page, the container page named by MainPageId is brought up on the form
        /// first and then asked to show the page. An ID that matches no page is tried as a page
        /// part.
        /// </summary>
        public void SelectPage(string id)
        {
            Control control = FindPage(id);

            if (control != null)
            {
                if (control is PageControl)
                {
                    PageControl pageControl = control as PageControl;

                    if (!string.IsNullOrEmpty(pageControl.MainPageId))
                    {
                        PagesControl mainPage = FindPage(pageControl.MainPageId) as PagesControl;
                        mainForm.SelectPage(pageControl.MainPageId);
                        mainPage.SelectPage(id);
                    }
                    else
                    {
                        mainForm.SelectPage(id);
                    }
                }
                else if (control is PagesControl)
                {
                    mainForm.SelectPage(id);
                }
            }
            else
            {
                this.SelectPagePart(id);
            }
        }

        /// <summary>
        /// Finds the part and then its parent page by the part's ParentID, and shows the parent
        /// before the part inside it. Returns false when either is missing; SelectPage ignores the
        /// result.
        /// </summary>
        private bool SelectPagePart(string id)
        {
            findCriteria = id;
            PageData data = this.pagesParts.Find(FindPageByIdPredicate);

            if (data != null)
            {
                // FindPage overwrites findCriteria; the part lookup has already finished, so its
                // result is unaffected.
                IPage parent = FindPage(data.BasicData.ParentID) as IPage;
                if (parent != null)
                {
                    SelectPage(parent.ID);
                    parent.SelectPagePart(id);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Closes only loaded pages; page parts are not sent OnClose.
        /// </summary>
        public void UnloadPages()
        {
            foreach (PageData data in this.pagesList)
            {
                if (data.PageControl != null)
                    data.PageControl.OnClose();
            }
        }

        #endregion

        /// <summary>
        /// Both predicates compare with findCriteria, so the field must be set just before each
        /// Find.
        /// </summary>
        private static bool FindPageByIdPredicate(PageData data)
        {
            return data.BasicData.ID == findCriteria;
        }
        private static bool FindPageByIdPredicate(BasicPageData data)
        {
            return data.ID == findCriteria;
        }

        /// <summary>
        /// Null until Initialize has stored it.
        /// </summary>
        internal IAppInitializer AppInitializer
        {
            get { return this.applicationInitializer; }
        }

        #region Built-in menu system

        /// <summary>
        /// Rebuilds the menu from scratch. Items are added in configuration order, and a child is
        /// found under its parent by name, so a parent must appear earlier in the list. beginGroup
        /// only counts when it is specified and equal to 1.
        /// </summary>
        public void BuildMainMenu()
        {
            mainForm.MainMenuStrip.Items.Clear();
            if (settings.Configuration.MenuItems == null)
                return;

            foreach (SettingsConfigurationMenuItem menuItem in settings.Configuration.MenuItems)
            {
                AddMenuItem(menuItem.id, new MenuActionData(menuItem.action, menuItem.parameters, menuItem.moduleId),
                    menuItem.parent, menuItem.caption, (menuItem.beginGroupSpecified ? (menuItem.beginGroup == 1) : false), menuItem.shortcut);
            }
        }

        private void AddMenuItem(string key, MenuActionData action, string parent, string caption, bool startsGroup, string shortcut)
        {
            LANDETROLog.LogEntry(LANDETROLogType.Info, "Adding menu item {0} - {1}...", key, caption);
            ToolStripMenuItem item = new ToolStripMenuItem(caption);
            item.Name = key;
            item.ShortcutKeys = GetMenuItemShortcut(shortcut);
            item.Tag = action;
            // Items of type None get no click handler and do nothing when clicked.
            if (action.ActionType != MenuActionType.None)
                item.Click += new EventHandler(menuItem_Click);

            // Items without a parent go on the top-level strip, where startsGroup has no effect.
            if (string.IsNullOrEmpty(parent))
            {
                mainForm.MainMenuStrip.Items.Add(item);
                LANDETROLog.LogEntry(LANDETROLogType.Info, "Menu item added.");
            }
            else
            {
                // Searches all nested levels by Name; if the parent is not found, a warning is
                // logged and the item is dropped.
                ToolStripItem[] parentItem = mainForm.MainMenuStrip.Items.Find(parent, true);
                if (parentItem.Length > 0)
                {
                    // The separator is added before the item, so it sits above it in the
                    // drop-down.
                    if (startsGroup)
                    {
                        AddMenuSeparator(parentItem[0] as ToolStripMenuItem);
                    }

                    (parentItem[0] as ToolStripMenuItem).DropDownItems.Add(item);
                    LANDETROLog.LogEntry(LANDETROLogType.Info, "Menu item added.");
                }
                else
                    LANDETROLog.LogEntry(LANDETROLogType.Warning, "Failed to find the parent menu item {0}", parent);
            }
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                MenuActionData action = item.Tag as MenuActionData;
                this.ExecuteAction(action);
            }
        }

        private void AddMenuSeparator(ToolStripMenuItem parent)
        {
            ToolStripSeparator separator = new ToolStripSeparator();
            if (parent != null)
                parent.DropDownItems.Add(separator);
        }
        /// <summary>
        /// The text is parsed case-insensitively as a name of the WinForms Shortcut enum, whose
        /// values are key combinations, so "ctrls" becomes Control plus S. Empty text or an unknown
        /// name gives Keys.None.
        /// </summary>
        private Keys GetMenuItemShortcut(string shortcut)
        {
            try
            {
                if (!string.IsNullOrEmpty(shortcut))
                    return (Keys)Enum.Parse(typeof(Shortcut), shortcut, true);
            }
            catch { }

            return Keys.None;
        }

        /// <summary>
        /// Action types not listed here do nothing.
        /// </summary>
        private void ExecuteAction(MenuActionData action)
        {
            switch (action.ActionType)
            {
                case MenuActionType.Exit:
                    this.mainForm.Close();
                    break;
                case MenuActionType.Execute:
                    try
                    {
                        // %INSTALLDIR% in the parameters is replaced with HomePath before
                        // starting; any failure to start, including null parameters, is swallowed.
                        System.Diagnostics.Process.Start(action.Parameters.Replace("%INSTALLDIR%", this.productInformation.HomePath));
                    }
                    catch { }
                    break;
                case MenuActionType.Select:
                    // Select and Call both send the "select" method with the parameters as the
                    // single argument, loading the plugin if needed; only Select brings the
                    // recipient to the front.
                    this.SendRequest("mainFramework", action.ModuleId, "select", true, action.Parameters);
                    break;
                case MenuActionType.Call:
                    this.SendRequest("mainFramework", action.ModuleId, "select", false, action.Parameters);
                    break;
            }
        }

#endregion
    }
}
