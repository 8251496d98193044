/*
 * Filters a tree of folders and a list of levels by the text in two boxes and lets the user pick
 * one result by double-click. Each keystroke restarts a one-shot one-second timer, and when it
 * fires the list is rebuilt on the UI thread. A double-click on one folder or level sets
 * SelectedFolder or SelectedLevel, sets DialogResult to OK and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Timers;
using Timer = System.Timers.Timer;

namespace PropWrapper
{
	public partial class SearchForm : ColorizedForm
	{
		Timer _updateTimer;
		List<CoreObjectWithFolder> _sourceLevels;
		List<QuadeDor.StorageObjects.LogicFolder> _folders;
		internal CoreObjectWithFolder SelectedLevel { get; private set; }
		internal QuadeDor.StorageObjects.LogicFolder SelectedFolder { get; private set; }

		public SearchForm()
		{
			InitializeComponent();
			_updateTimer = null;
			_sourceLevels = null;
			_folders = null;
			SelectedLevel = null;
			SelectedFolder = null;
		}

		internal SearchForm(IEnumerable<CoreObjectWithFolder> levels, IEnumerable<QuadeDor.StorageObjects.LogicFolder> folders)
		{
			InitializeComponent();
			resultsLestView.SmallImageList = new ImageList();
			resultsLestView.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
			resultsLestView.SmallImageList.Images.Add(Properties.Resources.level_small_icon);
			resultsLestView.SmallImageList.Images.Add(Properties.Resources.folder);
			// 1e3 milliseconds is one second; with AutoReset off the timer fires once per restart.
			_updateTimer = new Timer(1e3);
			_updateTimer.AutoReset = false;
			_updateTimer.Elapsed += onUpdateTimerElapsed;
			_sourceLevels = new List<CoreObjectWithFolder>(levels);
			_folders = new List<QuadeDor.StorageObjects.LogicFolder>(folders);
			SelectedLevel = null;
			SelectedFolder = null;
			var colors = SharpUtils.ColorScheme.Get();
			BackColor = colors.MainBackColor;
			ForeColor = colors.MainForeColor;
			refreshResultsList();
		}

		/// <summary>
		/// Depth-first walk: a folder is added when its name contains the name box text, and its
		/// children are searched even when it does not match. The id box is not used for folders.
		/// </summary>
		private void appendFoldersRecourse(IEnumerable<QuadeDor.StorageObjects.LogicFolder> currentLevel, List<FolderListItem> foldersListItems)
		{
			foreach (var folder in currentLevel) {
				if (folder.Name.ContainsNoCase(nameText.Text))
					foldersListItems.Add(new FolderListItem(folder));
				if (folder.Children.Count > 0)
					appendFoldersRecourse(folder.Children, foldersListItems);
			}
		}

		private void refreshResultsList()
		{
			resultsLestView.BeginUpdate();
			resultsLestView.Items.Clear();
			var lv = new List<FolderListItem>();
			appendFoldersRecourse(_folders, lv);
			// Name-sorted folders go in first and name-sorted levels after them, so the two groups
			// never interleave.
			resultsLestView.Items.AddRange(lv.OrderBy(fli => fli.Folder.Name).ToArray());
			resultsLestView.Items.AddRange(
				_sourceLevels
				.Where(l => l.Name.ContainsNoCase(nameText.Text) && l.Id.ContainsNoCase(idText.Text))
				.Select(l => new LevelListItem(l))
				.OrderBy(l => l.Level.Name)
				.ToArray()
			);
			resultsLestView.EndUpdate();
		}

		private void onUpdateTimerElapsed(object sender, ElapsedEventArgs e)
		{
			// Elapsed is raised on a thread-pool thread, so the rebuild is run on the UI thread
			// through Invoke.
			Invoke((Action)refreshResultsList);
		}

		private void onSomeTextChanged(object sender, EventArgs e)
		{
			// Stopping before starting restarts the countdown, so the list is rebuilt only after a
			// one-second pause in typing.
			_updateTimer.Stop();
			_updateTimer.Start();
		}

		private void onResultsLestViewMouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (resultsLestView.SelectedItems.Count == 1) {
				// An item that is neither type returns early and leaves the dialog open.
				if (resultsLestView.SelectedItems[0] is FolderListItem)
					SelectedFolder = (resultsLestView.SelectedItems[0] as FolderListItem).Folder;
				else if (resultsLestView.SelectedItems[0] is LevelListItem)
					SelectedLevel = (resultsLestView.SelectedItems[0] as LevelListItem).Level;
				else
					return;
				DialogResult = DialogResult.OK;
				Close();
			}
		}
	}
}
