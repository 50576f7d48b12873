/*
 * Backs a detail page for one saved scan record. Shell navigation fills the query properties, and
 * setting ItemId starts an asynchronous load from App.Database that fills Text, puts the formatted
 * scan time into Description, and then calls SetIconAndType. SetIconAndType reads Text, so Text
 * must be assigned before it runs. It picks the icon, the format label and which action buttons
 * appear. Three commands let the user delete the record and go back, open the text as a web
 * address, or look the code up on a barcode site; each asks for confirmation first.
 */
using System;
using System.Windows.Input;
using System.Web;
using Xamarin.Essentials;
using Xamarin.Forms;
using LorraNix.ViewModels;
using QR_Scanner.Models;
using ZXing;

namespace QR_Scanner.ViewModels
{
	[QueryProperty(nameof(ItemId), nameof(ItemId))]
	[QueryProperty(nameof(Text), nameof(Text))]
	[QueryProperty(nameof(Description), nameof(Description))]
	public class ItemDetailViewModel : BaseViewModel
	{
		/// <summary>
		/// Null until LoadItemId succeeds; the delete command checks this before deleting.
		/// </summary>
		private Item item;
		private string itemId;
		private string text;
		public string Id { get; set; }
		public string Text
		{
			get => text;
			set => SetProperty(ref text, value);
		}
		private string image;
		public string Image
		{
			get => image;
			set => SetProperty(ref image, value);
		}
		private string type;
		public string Type
		{
			get => type;
			set => SetProperty(ref type, value);
		}
		private bool websiteButtonVisible;
		public bool WebsiteButtonVisible
		{
			get => websiteButtonVisible;
			set => SetProperty(ref websiteButtonVisible, value);
		}

		private bool barCodeLookupButtonVisible;
		public bool BarCodeLookupButtonVisible
		{
			get => barCodeLookupButtonVisible;
			set => SetProperty(ref barCodeLookupButtonVisible, value);
		}
		
		private string description;
		public String Description
        {
			get => description;
			set
            {
				// UrlDecode turns '+' into a space and expands escapes: "a+b%21" becomes "a b!".
				if (!String.IsNullOrEmpty(value))
                {
					// Web decode the text ;)
					value = HttpUtility.UrlDecode(value);
				}

				SetProperty(ref description, value);
			}
				
				 
        }
		public string ItemId
		{
			get
			{
				return itemId;
			}
			set
			{
				itemId = value;
				// LoadItemId is async void, so this setter returns before the record has loaded,
				// and load errors never reach the caller.
				LoadItemId(value);
			}
		}
        public async void LoadItemId(string itemId)
        {
            try
            {
                // A non-numeric id, or any failure while reading the item, ends in an alert.
                item = await App.Database.GetItemAsync(Int32.Parse(itemId));
                // The stored Timestamp is used as a tick count.
                var timestamp = new DateTime(item.Timestamp);
				Text = item.Text;
				// The "f" pattern gives the full date and short time. The value passes through the
				// Description setter, so it is URL-decoded as well.
				Description = timestamp.ToString("f");
				SetIconAndType((BarcodeFormat)item.BarcodeFormat);
			}
            catch (Exception)
            {
                await App.Current.DisplayAlert("Unknown Item", "This item could not be loaded.", "Close");
            }
        }
		public ICommand CmdDeleteThisItem { get; set; }
		public ICommand CmdLaunchURL { get; set; }
		public ICommand CmdLaunchBarCodeLookup { get; set; }

        public ItemDetailViewModel()
		{
			Title = "History Details";

			// SetIconAndType only ever turns these flags on, so they start off here and stay off
			// unless the loaded record turns them on.
			WebsiteButtonVisible = false;
			BarCodeLookupButtonVisible = false;

			CmdDeleteThisItem = new Command(async () =>
			{
				var safetyCheck = await App.Current.DisplayAlert("Delete Item", "Are you sure you want to delete this item from your history?", "Delete", "Cancel");
				// If the load failed or has not finished yet, item is null, and confirming the
				// dialog does nothing.
				if (safetyCheck && item != null)
                {
					await App.Database.DeleteItemAsync(item);
					// ".." pops back to the previous page once the record is gone.
					await Shell.Current.GoToAsync("..");
				}
			});

			CmdLaunchURL = new Command(async () =>
			{
				if (!App.Current.CheckURL(Text))
				{
					await App.Current.DisplayAlert("Unknown Text", $"I don't know what to do with this: {Text}", "Close");
				} else
				{
					var answer = await App.Current.DisplayAlert("Scanned QR", $"Would you like to navigate to {Text}?", "Launch", "Cancel");
					if (answer)
					{
						await Browser.OpenAsync(Text);
					}
				}
			});

			CmdLaunchBarCodeLookup = new Command(async () =>
			{
				// The scanned text is appended as it is. For example, text 0123 gives the lookup
				// site address followed by /0123.
				var url = "https://www.barcodelookup.com/" + Text;
				var answer = await App.Current.DisplayAlert("Barcode Lookup", $"Would you like to navigate to {url}?", "Launch", "Cancel");
				if (answer)
				{
					await Browser.OpenAsync(url);
				}
			});
		}

		/// <summary>
		/// Three passes run in order. The format chooses a default icon and whether the lookup
		/// button shows. Text content can then override the icon, with a vCard checked first, then
		/// WIFI, then a URL. Finally the format chooses the label. A null Text throws at the
		/// content checks; when this is called from LoadItemId, that lands in its catch and shows
		/// the alert.
		/// </summary>
		public void SetIconAndType(BarcodeFormat barcodeFormat)
        {
			switch(barcodeFormat)
            {
				// These are the linear (1D) formats; they get the barcode icon and the lookup
				// button.
				case BarcodeFormat.EAN_8:
				case BarcodeFormat.EAN_13:
				case BarcodeFormat.CODE_39:
				case BarcodeFormat.CODE_93:
				case BarcodeFormat.CODE_128:
				case BarcodeFormat.RSS_14:
				case BarcodeFormat.RSS_EXPANDED:
				case BarcodeFormat.UPC_A:
				case BarcodeFormat.UPC_E:
				case BarcodeFormat.All_1D:
				case BarcodeFormat.UPC_EAN_EXTENSION:
					this.Image = "icon_barcode.png";
					this.BarCodeLookupButtonVisible = true;
					break;
				default:
					this.Image = "baseline_qr_code_black_36pt.png";
					break;
            }

			// Is this a vCard?
			if (Text.StartsWith("BEGIN:VCARD") && Text.EndsWith("END:VCARD"))
				this.Image = "icon_vcard.png";
			// Is it wifi network
			else if (Text.StartsWith("WIFI"))
				this.Image = "baseline_network_wifi_black_36pt.png";
			else if (App.Current.CheckURL(Text))
            {
				// Only content that passes App.Current.CheckURL shows the website button, whatever
				// the format.
				this.Image = "baseline_public_black_36pt.png";
				WebsiteButtonVisible = true;
            }

			switch (barcodeFormat)
			{
				case BarcodeFormat.QR_CODE:
					this.Type = "QR Code";
					break;
				case BarcodeFormat.EAN_8:
					this.Type = "EAN-8";
					break;
				case BarcodeFormat.EAN_13:
					this.Type = "EAN-13";
					break;
				case BarcodeFormat.CODE_39:
					this.Type = "Code 39";
					break;
				case BarcodeFormat.CODE_93:
					this.Type = "Code 93";
					break;
				case BarcodeFormat.CODE_128:
					this.Type = "Code 128";
					break;
				case BarcodeFormat.RSS_14:
					this.Type = "RSS14";
					break;
				case BarcodeFormat.RSS_EXPANDED:
					this.Type = "GS1 DataBar Expanded";
					break;
				case BarcodeFormat.UPC_A:
					this.Type = "UPC-A";
					break;
				case BarcodeFormat.UPC_E:
					this.Type = "UPC-E";
					break;
				case BarcodeFormat.All_1D:
					this.Type = "1D Barcode";
					break;
				case BarcodeFormat.UPC_EAN_EXTENSION:
					this.Type = "EAN/UPC Supplementary Extensions";
					break;
				case BarcodeFormat.AZTEC:
					this.Type = "Aztec Code";
					break;
				case BarcodeFormat.CODABAR:
					this.Type = "Codabar";
					break;
				case BarcodeFormat.DATA_MATRIX:
					this.Type = "Data Matrix";
					break;
				default:
					// Formats without a name here show their enum number, for example "Unknown
					// [n]".
					this.Type = $"Unknown [{(int)barcodeFormat}]";
					break;
			}
		}

	}
}
