/*
 * Hosts a tree of configuration nodes on the left and an editor panel for the selected node on the
 * right. Any selection change runs RefreshConfigPanel, which asks the Panels cache for a matching
 * panel and swaps it into the right half of the split container. A cached panel is reused for any
 * node whose IsAssignableFrom accepts it. The cache lasts until SetConfigNode sees a new runtime
 * type or the control is disposed. Tree icons are shared through one image list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyncTimeBRADALIA_Agent.Configuration
{
    public class MainConfigPanel : UserControl
    {
        /// <summary>
        /// Cache of editor panels; it is emptied by SetConfigNode and by Dispose.
        /// </summary>
        private Panels _panels;
        /// <summary>
        /// Panel now shown in splitContainer.Panel2, or null; it is compared by reference so that a
        /// swap to the same panel is skipped.
        /// </summary>
        private ConfigPanel _currentConfigPanel;
        /// <summary>
        /// Node last given to SetConfigNode; it is only read to detect a change of runtime type.
        /// </summary>
        private ConfigNode _configNode;
        private SplitContainer splitContainer;
        private TreeView treeView;
        private ImageList imageList;
        /// <summary>
        /// Never set to true, so every selection change refreshes the panel.
        /// </summary>
        private bool _updating = false;
        /// <summary>
        /// Owns imageList, so disposing it frees the icons.
        /// </summary>
        private IContainer components = null;

        public MainConfigPanel()
        {
            InitializeComponent();
            _panels = new Panels();
            treeView.AfterSelect += (s, e) => OnTreeViewNodeSelected(e);
            treeView.MouseClick += (s, e) => OnTreeViewMouseClick(e);
        }

        private void OnTreeViewMouseClick(MouseEventArgs e)
        {
            // A right click does not select a TreeView node by default, so it is selected here,
            // which refreshes the panel through AfterSelect; a click on empty space gives null and
            // clears the selection.
            if (e.Button == MouseButtons.Right)
            {
                var node = treeView.GetNodeAt(e.X, e.Y);
                treeView.SelectedNode = node;
            }
        }

        private void OnTreeViewNodeSelected(TreeViewEventArgs e)
        {
            if (!_updating)
            {
                RefreshConfigPanel();
            }
        }

        private void RefreshConfigPanel()
        {
            // Suspending Panel2 lets the removal of the old panel and the docking of the new one
            // lay out in a single pass.
            splitContainer.Panel2.SuspendLayout();
            var panel = GetSelectedConfigPanel();
            SetCurrentConfigPanel(panel);
            splitContainer.Panel2.ResumeLayout(true);
        }

        private ConfigPanel GetSelectedConfigPanel()
        {
            // Null when nothing is selected or the selection is not a ConfigTreeNode; otherwise
            // the cached or newly created panel for its node.
            var node = GetSelectedNode();
            ConfigPanel panel = null;
            if (node != null)
            {
                panel = _panels.GetPanel(node);
            }
            return panel;
        }

        private void SetCurrentConfigPanel(ConfigPanel panel)
        {
            // One cached panel can serve several nodes, so moving between such nodes only rebinds
            // it inside GetPanel and leaves Panel2's controls untouched.
            if (panel == _currentConfigPanel)
            {
                return;
            }
            SuspendLayout();
            if (_currentConfigPanel != null)
            {
                // The removed panel is not disposed; it stays in _panels for reuse.
                splitContainer.Panel2.Controls.Remove(_currentConfigPanel);
            }
            if (panel != null)
            {
                panel.Dock = DockStyle.Fill;
                splitContainer.Panel2.Controls.Add(panel);
            }
            _currentConfigPanel = panel;
            ResumeLayout(true);
        }

        private ConfigNode GetSelectedNode()
        {
            var treeNode = treeView.SelectedNode as ConfigTreeNode;
            return treeNode != null ? treeNode.ConfigNode : null;
        }

        /// <summary>
        /// Returns an empty array when the tree has no nodes.
        /// </summary>
        public ConfigNode[] GetAllConfigNodes()
        {
            // Only root entries of treeView.Nodes are read; child nodes are not visited.
            var nodes = new List<ConfigNode>();
            foreach (TreeNode treeNode in treeView.Nodes)
            {
                nodes.Add((treeNode as ConfigTreeNode).ConfigNode);
            }
            return nodes.ToArray();
        }

        private TreeNode CreateNode(ConfigNode node)
        {
            var imageIndex = GetImageIndex(node.Image);
            var treeNode = new ConfigTreeNode(node)
            {
                Text = node.Name,
                ImageIndex = imageIndex,
                SelectedImageIndex = imageIndex
            };
            return treeNode;
        }

        private int GetImageIndex(Image image)
        {
            // Reuses an icon already in the list so a repeated image is not added twice; == on
            // Image compares references, so only the same instance matches.
            var index = FindImage(image);
            if (index == -1)
            {
                index = AddImage(image);
            }
            return index;
        }

        private int FindImage(Image image)
        {
            var index = -1;
            for (var i = 0; index == -1 && i < imageList.Images.Count; i++)
            {
                if (image == imageList.Images[i])
                {
                    index = i;
                }
            }
            return index;
        }

        private int AddImage(Image image)
        {
            // The new image lands at the old count: with one icon loaded from resources, the first
            // added image gets index 1.
            var index = imageList.Images.Count;
            imageList.Images.Add(image);
            return index;
        }

        public void AddConfigNode(ConfigNode configNode)
        {
            SuspendLayout();
            var treeNode = CreateNode(configNode);
            treeView.Nodes.Add(treeNode);
            // Setting SelectedNode may already refresh through AfterSelect; the direct refresh
            // then gets the same panel, and SetCurrentConfigPanel returns early after GetPanel has
            // rebound it.
            treeView.SelectedNode = treeNode;
            RefreshConfigPanel();
            ResumeLayout(true);
        }

        public void RemoveCurrentConfigNode()
        {
            if (treeView.SelectedNode != null)
            {
                treeView.Nodes.Remove(treeView.SelectedNode);
            }
        }

        public void SetConfigNode(ConfigNode configNode)
        {
            if (_configNode == configNode)
            {
                return;
            }
            // Cached panels are disposed when the new node is null or has a different runtime
            // type; a node of the same type, or the first node set, keeps them.
            if (_configNode != null && (configNode == null || _configNode.GetType() != configNode.GetType()))
            {
                _panels.Dispose();
            }
            _configNode = configNode;
        }

        public void ClearConfigNode()
        {
            SuspendLayout();
            treeView.Nodes.Clear();
            treeView.SelectedNode = null;
            // With no selection the refresh gets a null panel and removes the shown one from
            // Panel2.
            RefreshConfigPanel();
            ResumeLayout(true);
        }

        public void ResetView()
        {
            // Does nothing when no panel is shown.
            if (_currentConfigPanel != null)
            {
                _currentConfigPanel.ResetView();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Cached panels that are not shown are no child controls, so they go here.
                _panels.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the tree fills a fixed-width left half, the right half scrolls, and the
        /// image list starts with the icons stored in the resources.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(MainConfigPanel));
            splitContainer = new SplitContainer();
            treeView = new TreeView();
            imageList = new ImageList(components);
            ((ISupportInitialize)splitContainer).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.SuspendLayout();
            SuspendLayout();
            //
            // splitContainer
            //
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.FixedPanel = FixedPanel.Panel1;
            splitContainer.Location = new Point(0, 0);
            splitContainer.Name = "splitContainer";
            splitContainer.Panel1.Controls.Add(treeView);
            splitContainer.Panel2.AutoScroll = true;
            splitContainer.Size = new Size(500, 405);
            splitContainer.SplitterDistance = 99;
            splitContainer.TabIndex = 0;
            //
            // treeView
            //
            treeView.BorderStyle = BorderStyle.FixedSingle;
            treeView.Dock = DockStyle.Fill;
            treeView.HideSelection = false;
            treeView.Location = new Point(0, 0);
            treeView.Name = "treeView";
            treeView.Size = new Size(99, 405);
            treeView.TabIndex = 0;
            //
            // imageList
            //
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "enks.ico");
            //
            // MainConfigPanel
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer);
            Name = "MainConfigPanel";
            Size = new Size(500, 405);
            splitContainer.Panel1.ResumeLayout(false);
            ((ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Tree node carrying the ConfigNode it shows; the private setter fixes the link at
        /// construction.
        /// </summary>
        private class ConfigTreeNode : TreeNode
        {
            public ConfigNode ConfigNode { get; private set; }

            public ConfigTreeNode(ConfigNode node)
            {
                ConfigNode = node;
            }
        }

        /// <summary>
        /// Cache searched in insertion order; Dispose empties it so that it can be refilled
        /// afterwards.
        /// </summary>
        private class Panels : IDisposable
        {
            private List<ConfigPanel> panels;

            public Panels()
            {
                panels = new List<ConfigPanel>();
            }

            public ConfigPanel GetPanel(ConfigNode node)
            {
                // The first cached panel accepted by IsAssignableFrom wins; only when none matches
                // is a panel created and cached, and a null result is cached as well.
                var panel = panels.Find(p => node.IsAssignableFrom(p));
                if (panel == null)
                {
                    panel = node.CreatePanel();
                    panels.Add(panel);
                }
                if (panel != null)
                {
                    // Every lookup, cache hit or not, rebinds the panel to the requested node.
                    panel.SetConfigNode(node);
                }
                return panel;
            }

            public void Dispose()
            {
                for (var i = 0; i < panels.Count; i++)
                {
                    // Null entries and panels that are already disposed are skipped.
                    if (panels[i] != null && !panels[i].IsDisposed)
                    {
                        panels[i].Dispose();
                    }
                }
                panels.Clear();
            }
        }
    }
}
