using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVEDOR.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContractPage : ContentPage
	{
		public ContractPage()
		{
			// Builds the XAML elements; myContractList and styledActivityIndicator are null before
			// this.
			InitializeComponent();
		}
	}
}
