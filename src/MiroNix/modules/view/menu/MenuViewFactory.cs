/*
 * Builds a WinForms menu from a tree of IMenuItem4View entries, turning each entry into a
 * ToolStripMenuItem and attaching a view to it. An entry flagged ShowChildsOnly is not added
 * itself; its direct children are added in its place, one level only. Recursion runs through
 * addItem and newToolStripMenuItem down to entries with no children.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MiroNix.modules.view.menu
{
	public class MenuViewFactory
	{
		#region Faktory Methoden

		/// <summary>
		/// Creates a MenuStrip with Items as given in IMenuItem4View with the control as invoker.
		/// </summary>
		public static MenuStrip newMenuStrip(IList<IMenuItem4View> h_ViewMenuItems, Control h_Invoker)
		{
			MenuStrip h_MenuStrip = new MyMenuStrip();
			h_MenuStrip.Renderer = new MyRenderer();

			foreach (IMenuItem4View i_View in h_ViewMenuItems)
			{
				if (i_View.ShowChildsOnly)
				{
					// Children are passed to addItem regardless of their own ShowChildsOnly flag,
					// so a flagged child is added as an ordinary item.
					foreach (IMenuItem4View i_ChildView in i_View.ViewMenuItems)
					{
						addItem(h_MenuStrip.Items, i_ChildView, h_Invoker);
					}
				}
				else
				{
					addItem(h_MenuStrip.Items, i_View, h_Invoker);
				}
			}
			return h_MenuStrip;
		}

		private static ToolStripMenuItem newToolStripMenuItem(IMenuItem4View h_IMenuItem4View, Control h_Invoker)
		{
			ToolStripMenuItem h_ToolStripMenuItem = new MyToolStripMenuItem();
			h_ToolStripMenuItem.Text = h_IMenuItem4View.Label;

			// Only a ViewType of exactly IViewMenuCheckBox gets a checkbox view; any other type
			// gets a plain clickable item view.
			if (h_IMenuItem4View.ViewType == typeof(IViewMenuCheckBox))
			{
				h_IMenuItem4View.addView(new ViewMenuCheckBox(h_ToolStripMenuItem, h_Invoker));
			}
			else
			{
				h_IMenuItem4View.addView(new ViewMenuItem(h_ToolStripMenuItem, h_Invoker));
			}

			foreach (IMenuItem4View i_View in h_IMenuItem4View.ViewMenuItems)
			{
				if (i_View.ShowChildsOnly)
				{
					foreach (IMenuItem4View i_ChildView in i_View.ViewMenuItems)
					{
						addItem(h_ToolStripMenuItem.DropDownItems, i_ChildView, h_Invoker);
					}
				}
				else
				{
					addItem(h_ToolStripMenuItem.DropDownItems, i_View, h_Invoker);
				}
			}

			return h_ToolStripMenuItem;
		}

		private static void addItem(ToolStripItemCollection h_Collection, IMenuItem4View h_IMenuItem4View, Control h_Invoker)
		{
			ToolStripItem h_ToolStripItem = newToolStripMenuItem(h_IMenuItem4View, h_Invoker);

			h_Collection.Add(h_ToolStripItem);
			// Creates the owning strip's control after each add; for nested items the owner is the
			// parent item's drop-down.
			h_ToolStripItem.Owner.CreateControl();
		}

		#endregion
	}
}
