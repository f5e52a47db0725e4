// Stand-in for the third-party AvalonDock docking library (customised 1.x): the docking host.
// Its Content is the pane tree (a Pane, or a ResizingPanel of panes and panels).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace AvalonDock
{
    public class DockingManager : ContentControl
    {
        private readonly List<DockableContent> hiddenContents = new List<DockableContent>();

        private readonly List<FloatingWindow> floatingWindows = new List<FloatingWindow>();

        private ManagedContent activeContent;

        private DocumentPane mainDocumentPane;

        /// <summary>
        /// Raised whenever ActiveContent changes.
        /// </summary>
        public event EventHandler ActiveContentChanged;

        public ManagedContent ActiveContent
        {
            get { return activeContent; }
            set
            {
                if (activeContent == value)
                    return;
                activeContent = value;
                if (ActiveContentChanged != null)
                    ActiveContentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The pane new documents go to: the one set here while it is still in this manager,
        /// otherwise the first DocumentPane of the pane tree.
        /// </summary>
        public DocumentPane MainDocumentPane
        {
            get
            {
                if (mainDocumentPane != null && FindManager(mainDocumentPane) == this)
                    return mainDocumentPane;
                return GetPanes().OfType<DocumentPane>().FirstOrDefault();
            }
            set { mainDocumentPane = value; }
        }

        /// <summary>
        /// The documents of every DocumentPane in the pane tree, in tree order.
        /// </summary>
        public ReadOnlyCollection<DocumentContent> Documents
        {
            get
            {
                return GetPanes().OfType<DocumentPane>()
                    .SelectMany(pane => pane.Items.OfType<DocumentContent>())
                    .ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Every DockableContent of this manager: docked, in documents panes, floating and hidden.
        /// </summary>
        public ReadOnlyCollection<DockableContent> DockableContents
        {
            get
            {
                return GetAllContents().OfType<DockableContent>().ToList().AsReadOnly();
            }
        }

        public ReadOnlyCollection<FloatingWindow> FloatingWindows
        {
            get { return floatingWindows.ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Writes each content's Name, Title and state to an XML file.
        /// </summary>
        public void SaveLayout(string fileName)
        {
            XElement root = new XElement("DockingManager");
            foreach (ManagedContent content in GetAllContents())
            {
                DockableContent dockable = content as DockableContent;
                string state = dockable != null ? dockable.State.ToString() : DockableContentState.Document.ToString();
                root.Add(new XElement("Content",
                    new XAttribute("Name", content.Name ?? string.Empty),
                    new XAttribute("Title", content.Title ?? string.Empty),
                    new XAttribute("State", state)));
            }
            root.Save(fileName);
        }

        /// <summary>
        /// Reads a file written by SaveLayout and puts each DockableContent, found by Name (by
        /// Title when the Name is empty), back into its saved state. Contents the file does not
        /// name, and documents, stay where they are.
        /// </summary>
        public void RestoreLayout(string fileName)
        {
            XElement root = XElement.Load(fileName);
            List<ManagedContent> contents = GetAllContents().ToList();
            foreach (XElement element in root.Elements("Content"))
            {
                string name = (string)element.Attribute("Name") ?? string.Empty;
                string title = (string)element.Attribute("Title") ?? string.Empty;
                DockableContentState state;
                if (!Enum.TryParse((string)element.Attribute("State"), out state))
                    continue;

                DockableContent content = contents.OfType<DockableContent>().FirstOrDefault(c =>
                    name.Length > 0 ? c.Name == name : (c.Title ?? string.Empty) == title);
                if (content == null || content.State == state)
                    continue;

                switch (state)
                {
                    case DockableContentState.Hidden:
                        content.Hide();
                        break;
                    case DockableContentState.Docked:
                        content.Show(this);
                        break;
                    case DockableContentState.FloatingWindow:
                        content.ShowAsFloatingWindow(this, true, AnchorStyle.None);
                        break;
                    case DockableContentState.Document:
                        if (MainDocumentPane != null)
                            content.ShowAsDocument(this);
                        break;
                }
            }
        }

        /// <summary>
        /// The manager of an element: the nearest DockingManager up its logical tree, or the
        /// manager of the floating window it is in.
        /// </summary>
        internal static DockingManager FindManager(DependencyObject element)
        {
            while (element != null)
            {
                DockingManager manager = element as DockingManager;
                if (manager != null)
                    return manager;
                FloatingWindow window = element as FloatingWindow;
                if (window != null)
                    return window.Manager;
                element = LogicalTreeHelper.GetParent(element);
            }
            return null;
        }

        internal bool IsHidden(DockableContent content)
        {
            return hiddenContents.Contains(content);
        }

        internal void AddHidden(DockableContent content)
        {
            if (!hiddenContents.Contains(content))
                hiddenContents.Add(content);
            content.LastManager = this;
        }

        internal void RemoveHidden(DockableContent content)
        {
            hiddenContents.Remove(content);
        }

        internal void AddFloatingWindow(FloatingWindow window)
        {
            floatingWindows.Add(window);
        }

        internal void RemoveFloatingWindow(FloatingWindow window)
        {
            floatingWindows.Remove(window);
        }

        /// <summary>
        /// The first DockablePane of the pane tree. When there is none, one is added: next to the
        /// existing root inside a new ResizingPanel, or to the root panel itself.
        /// </summary>
        internal DockablePane GetOrAddDockablePane()
        {
            DockablePane pane = GetPanes().OfType<DockablePane>().FirstOrDefault();
            if (pane != null)
                return pane;

            pane = new DockablePane();
            Panel panel = Content as Panel;
            if (panel == null)
            {
                UIElement oldRoot = Content as UIElement;
                Content = null;
                panel = new ResizingPanel();
                if (oldRoot != null)
                    panel.Children.Add(oldRoot);
                Content = panel;
            }
            panel.Children.Add(pane);
            return pane;
        }

        /// <summary>
        /// The panes of the pane tree, not counting floating windows.
        /// </summary>
        private IEnumerable<Pane> GetPanes()
        {
            return GetPanes(Content);
        }

        private static IEnumerable<Pane> GetPanes(object element)
        {
            Pane pane = element as Pane;
            if (pane != null)
            {
                yield return pane;
                yield break;
            }
            Panel panel = element as Panel;
            if (panel == null)
                yield break;
            foreach (object child in panel.Children)
            {
                foreach (Pane childPane in GetPanes(child))
                    yield return childPane;
            }
        }

        /// <summary>
        /// Contents of the pane tree, then of the floating windows, then the hidden ones.
        /// </summary>
        private IEnumerable<ManagedContent> GetAllContents()
        {
            IEnumerable<Pane> panes = GetPanes().Concat(floatingWindows.Select(window => window.Content).OfType<Pane>());
            return panes.SelectMany(pane => pane.Items.OfType<ManagedContent>())
                .Concat(hiddenContents)
                .ToList();
        }
    }
}
