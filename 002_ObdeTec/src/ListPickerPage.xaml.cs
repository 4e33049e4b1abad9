/*
 * Shows a titled list of choices with one marked as chosen, and reports the user's pick through
 * MessagingCenter. The constructor copies each ItemContent into an observable Item, whose Selected
 * flag drives its icon and text color. It also binds the list's item-click command to
 * ItemSelectedCommand on the page itself. A tap pops the page first, then moves the selection to
 * the tapped item and sends that item's Id under "OnListPickerCompleted".
 */
using System;
using System.Net.Http;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using SQLite;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using XLabs;

namespace ObdeTec
{
    public partial class ListPickerPage : ContentPage
    {
        /// <summary>
        /// Plain input record filled by the caller; the constructor copies each one into an Item
        /// row.
        /// </summary>
        public class ItemContent
        {
            public ItemContent() { }
            public int Id { get; set; }
            public string SelectedIcon { get; set; }
            public string UnSelectedIcon { get; set; }
            public string Title { get; set; }
        }

        /// <summary>
        /// Row view model: Title and Selected raise change notices, while IconVisible, Icon and
        /// TextColor are computed from _selected.
        /// </summary>
        private class Item : BaseViewModel
        {
            public int Id;
            private string _title;
            private bool _selected;

            public Item() {}

            public string Title
            {
                get
                {
                    return _title;
                }
                set
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }

            public bool Selected
            {
                get
                {
                    return _selected;
                }
                set
                {
                    _selected = value;
                    OnPropertyChanged("Selected");
                }
            }

            public string SelectedIcon { get; set; }
            public string UnSelectedIcon { get; set; }
            /// <summary>
            /// True only when the icon for the current state is set; for example, a selected row
            /// with only UnSelectedIcon set gives false.
            /// </summary>
            public bool IconVisible
            {
                get
                {
                    if (_selected && SelectedIcon != null)
                        return true;
                    
                    if (!_selected && UnSelectedIcon != null)
                        return true;

                    return false;
                }
            }
            public string Icon
            {
                get
                {
                    if (_selected)
                        return SelectedIcon;
                    
                    return UnSelectedIcon;
                }
            }
            public Color TextColor
            {
                get
                {
                    if (_selected)
                        return AppConstants.BlueColor;

                    return AppConstants.DarkGrayColor;
                }
            }
        }
        /// <summary>
        /// Tracks the row currently marked selected so that the next tap can clear it.
        /// </summary>
        private Item selectedItem;
        ObservableCollection<Item> listItems = new ObservableCollection<Item>();

        public ListPickerPage(string title, ItemContent [] items, int selectedIndex)
        {
            InitializeComponent();
            Title = title;

            // The page is its own binding context, so the ItemSelectedCommand binding set on the
            // list resolves to the property below.
            BindingContext = this;

            for(int i = 0; i < items.Length; ++i)
            {
                // Only the row whose position equals selectedIndex starts selected; an index
                // outside 0 to Length-1 leaves every row unselected and selectedItem null.
                var item = new Item() { Id = items[i].Id, SelectedIcon = items[i].SelectedIcon, UnSelectedIcon = items[i].UnSelectedIcon, Title = items[i].Title, Selected = i == selectedIndex };
                listItems.Add(item);

                if (item.Selected)
                    selectedItem = item;
            }

            list.ItemsSource = listItems;
            list.SetBinding(BindableListView.ItemClickedCommandProperty, "ItemSelectedCommand");
            list.SeparatorColor = Color.Silver;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
        public ICommand ItemSelectedCommand
        {
            get
            {
                // Each read builds a new Command that wraps OnItemSelected.
                return new Command<Item>(OnItemSelected);
            }
        }

        async void OnItemSelected(Item item)
        {
            // Pop back to the previous page
            await Navigation.PopAsync();

            // The old row is cleared before the new one is marked, so at most one row is ever
            // selected.
            if(selectedItem != null)
            {
                selectedItem.Selected = false;
                selectedItem = null;
            }

            if(item != null)
            {
                selectedItem = item;
                item.Selected = true;
                // selectedItem was just set to item, so the value sent is always the tapped item's
                // Id.
                MessagingCenter.Send<ListPickerPage,int>(this, "OnListPickerCompleted", selectedItem!= null ? selectedItem.Id : -1);
            }
        }
    }
}
