/*
 * A list of card-linked offers that acts as a titled group, with an Id and a long name. Its header
 * command passes an int id to the Selected callback.
 */
using System;
using Xamarin.Forms;
using System.Collections.Generic;

using ObdeTec.ShopAndSave;

namespace ObdeTec
{
    public class MyOffersGroupModel : List<CardLinkedOffer>
    {
        /// <summary>
        /// Header ids that can be passed to the header command.
        /// </summary>
        public const int ENROLLMENT_PENDING_LIST_HEADER = 0;
        public const int LINKED_LIST_HEADER = 1;
        public const int REDEEMED_LIST_HEADER = 2;      

        public Action<int> Selected;

        // Add a constructor to set commands
        public MyOffersGroupModel()
        {

            // The command parameter must be a boxed int or the cast throws; when no Selected
            // callback is set, the command does nothing.
            this.HeaderSelectedCommand = new Command((id) =>
            {
                if (Selected != null)
                {
                    Selected((int)id);
                }
            });
        }

        public int Id{ get; set; }

        public string LongName{ get; set; }

        public Command HeaderSelectedCommand{ get; set; }
    }
}
