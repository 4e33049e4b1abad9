/*
 * Backs a grouped offers list: LoadData fills three fixed groups (pending, linked, redeemed) from
 * the ShopAndSave database on the main thread and exposes only the non-empty ones through List.
 * Each group header's Selected callback is wired to OnHeaderSelected, which shows a help alert for
 * that group, while selecting an offer pushes its detail page. IsOffersAvailable reads the group
 * counts, so LoadData raises its change notice after refilling.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using ObdeTec.ShopAndSave;

namespace ObdeTec
{
	public class MyOffersListViewModel: BaseViewModel
	{
		#region Members

		/// <summary>
		/// The three groups are reused across loads rather than recreated; LoadData clears and
		/// refills them, so the header callbacks set in the constructor stay attached.
		/// </summary>
		MyOffersGroupModel pendingList = new MyOffersGroupModel { Id = MyOffersGroupModel.ENROLLMENT_PENDING_LIST_HEADER, LongName = AppConstants.StrEnrollmentOffers };
		MyOffersGroupModel linkedList = new MyOffersGroupModel { Id = MyOffersGroupModel.LINKED_LIST_HEADER, LongName = AppConstants.StrLinkedOffers };
		MyOffersGroupModel redeemedList = new MyOffersGroupModel { Id = MyOffersGroupModel.REDEEMED_LIST_HEADER, LongName = AppConstants.StrRedeemedOffers };
		ObservableCollection<MyOffersGroupModel> list = new ObservableCollection<MyOffersGroupModel>();

		#endregion

		#region Constructors

		public MyOffersListViewModel()
		{
			//Set event handlers for the group headers
			pendingList.Selected = OnHeaderSelected;
			linkedList.Selected = OnHeaderSelected;
			redeemedList.Selected = OnHeaderSelected;
		}

		#endregion

		#region Properties

		public ObservableCollection<MyOffersGroupModel> List
		{
			get
			{
				return this.list;
			}
			set
			{
				if (this.list == value)
					return;

				this.list = value;
				OnPropertyChanged("List");
			}
		}

		#endregion

		#region Public Methods

		public void LoadData()
		{
			// The work is marshalled onto the main thread, where the observable List is changed;
			// LoadData returns before loading finishes.
			Device.BeginInvokeOnMainThread(() =>
			{
				try
				{			
					//Clear the lists
					this.list.Clear();
					this.pendingList.Clear();
					this.linkedList.Clear();
					this.redeemedList.Clear();

					//Load new data into the lists
					this.pendingList.AddRange(ShopAndSaveDatabase.Instance().GetCardLinkedOffersPending());
					this.linkedList.AddRange(ShopAndSaveDatabase.Instance().GetCardLinkedOffersActivated());
					this.redeemedList.AddRange(ShopAndSaveDatabase.Instance().GetCardLinkedOffersRedeemed());

					// Empty groups are left out, so with 0 pending, 3 linked and 1 redeemed
					// offers, List holds two groups: linked then redeemed.
					if (this.pendingList.Count > 0)
						this.list.Add(this.pendingList);
					if (this.linkedList.Count > 0)
						this.list.Add(this.linkedList);
					if (this.redeemedList.Count > 0)
						this.list.Add(this.redeemedList);

					// Redeemed offers are greyed after loading; any exception stops the rest of
					// the load and is only logged.
					foreach (CardLinkedOffer offer in this.redeemedList)
					{
						offer.BoxColor = AppConstants.LightGrayColor;
					}
						
					OnPropertyChanged("IsOffersAvailable");
				}
				catch (Exception e)
				{
					App.LogMessage("MyOffersListViewModel", e.Message, true);
				}
			});
		}

		#endregion

		#region Commands

		public ICommand ItemSelectedCommand
		{
			get
			{
				// A new Command is built on every read of this property.
				return new Command<CardLinkedOffer>(OnItemSelected);
			}
		}

		async void OnItemSelected(CardLinkedOffer item)
		{
			if (item != null)
				await CurrentPage.Navigation.PushAsync(new CardLinkedOfferPage(item, false));
		}
			
		public async void OnHeaderSelected(int id)
		{
			switch (id)
			{
				case MyOffersGroupModel.ENROLLMENT_PENDING_LIST_HEADER:
					await CurrentPage.DisplayAlert(string.Empty, AppConstants.StrPendingHelp, AppConstants.StrOK);
					break;
				case MyOffersGroupModel.LINKED_LIST_HEADER:
					await CurrentPage.DisplayAlert(string.Empty, AppConstants.StrLinkedHelp, AppConstants.StrOK);
					break;
				case MyOffersGroupModel.REDEEMED_LIST_HEADER:
					await CurrentPage.DisplayAlert(string.Empty, AppConstants.StrRedeemedHelp, AppConstants.StrOK);
					break;
			}
		}

		#endregion

		#region Private / Protected

		public bool IsOffersAvailable
		{
			get
			{
				if (this.pendingList.Count > 0 || this.linkedList.Count > 0 || this.redeemedList.Count > 0)
					return true;
				else
					return false;
			}
		}
		#endregion
	}
}
