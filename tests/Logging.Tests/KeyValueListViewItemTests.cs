/*
 * Checks that a ListBox shows a KeyValueListViewItem by its text, shows an empty string when the
 * text is null, and gives back the key of the selected item.
 */
using System.Windows.Forms;
using Xunit;

namespace Siemens.Welrator.Hmi.Utah.Logging.Tests
{
    public class KeyValueListViewItemTests
    {
        [Fact]
        public void ListBoxShowsTextsAndGivesBackTheSelectedKey()
        {
            ListBox list = new ListBox();
            list.Items.AddRange(new object[] { new KeyValueListViewItem(7, "Seven"), new KeyValueListViewItem(9, null) });
            list.SelectedIndex = 1;

            Assert.Equal("Seven", list.GetItemText(list.Items[0]));
            Assert.Equal("", list.GetItemText(list.Items[1]));
            Assert.Equal(9, ((KeyValueListViewItem)list.SelectedItem).Key);
        }
    }
}
