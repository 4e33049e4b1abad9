/*
 * A ListView that sends each tapped item to a bindable command and then clears the selection.
 */
using Xamarin.Forms;
using System.Windows.Input;

namespace ObdeTec
{
	public class BindableListView : ListView
	{
		public static readonly BindableProperty ItemClickedCommandProperty =
			BindableProperty.Create<BindableListView, ICommand>(p => p.ItemClickedCommand, default(ICommand));

		public ICommand ItemClickedCommand {
			get { return (ICommand)GetValue (ItemClickedCommandProperty);}
			set { SetValue (ItemClickedCommandProperty, value); }
		}

		public BindableListView ()
		{
			this.ItemTapped += OnItemTapped;
		}

		private void OnItemTapped (object sender, ItemTappedEventArgs e)
		{
			if (e.Item == null)
				return;
			
			// If there is no command, or it refuses the item, the tap is ignored and the row stays
			// selected.
			if (ItemClickedCommand == null || !ItemClickedCommand.CanExecute(e.Item))
				return;

			ItemClickedCommand.Execute(e.Item);

			// The selection is cleared only after the command has run.
			SelectedItem = null;
		}
	}
}
