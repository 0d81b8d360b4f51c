/*
 * A five-tab bar in which tapping a tab's button, label or tab view raises TabPressed with that
 * tab's id and slides a highlight under the tab. The field currentTab is set only in the
 * constructor and SetToTab, and each layout pass puts the highlight back at that tab without
 * animation. UpdateTranslations reloads the label texts from the text resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelveRel.Resources;
using WelveRel.UIForms.Views;

namespace WelveRel.UIForms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TabBarView : ContentView
	{
		//---------------------------------------

		public event EventHandler<TabId> TabPressed = (b, e) => { }; 

		/// <summary>
		/// The order of these members sets each tab's slot in SetToTargetPosition: WelveRel is slot
		/// 0 and Extras is slot 4, while Unknown gives slot 5, past the last tab.
		/// </summary>
		public enum TabId 
		{
			WelveRel,
			MyMedia,
			Account,
			Ticket,
			Extras,
			Unknown
		}

		//---------------------------------------

		TabId currentTab;

		//---------------------------------------

		#region constructor

		public TabBarView()
		{
			try 
			{
				InitializeComponent(); 
			}
			catch(Exception) 
			{
				throw;
			}

			// Each tab gets three tap targets: its button, its label and its tab view.
			AddTapRecognizer( this.welveRelButton, TabId.WelveRel );
			AddTapRecognizer( this.welveRelLabel, TabId.WelveRel );
			AddTapRecognizer( this.welveRelTab, TabId.WelveRel );

			AddTapRecognizer( this.myMediaButton, TabId.MyMedia );
			AddTapRecognizer( this.myMediaLabel, TabId.MyMedia );
			AddTapRecognizer( this.myMediaTab, TabId.MyMedia );

			AddTapRecognizer( this.accountButton, TabId.Account );
			AddTapRecognizer( this.accountLabel, TabId.Account );
			AddTapRecognizer( this.accountTab, TabId.Account );

			AddTapRecognizer( this.ticketButton, TabId.Ticket );
			AddTapRecognizer( this.ticketLabel, TabId.Ticket );
			AddTapRecognizer( this.ticketTab, TabId.Ticket );

			AddTapRecognizer( this.extrasButton, TabId.Extras );
			AddTapRecognizer( this.extrasLabel, TabId.Extras );
			AddTapRecognizer( this.extrasTab, TabId.Extras );
			
			currentTab = TabId.WelveRel;
		}

		#endregion

		//---------------------------------------

		#region view management

		protected override void LayoutChildren(double x, double y, double width, double height)
		{
			base.LayoutChildren(x, y, width, height);
			// Width may have changed, so the highlight is placed again after each layout, with no
			// animation.
			SetToTargetPosition( currentTab, false );
		}

		#endregion

		//---------------------------------------

		#region public interaction

		public void SetToTab(TabId tab)
		{
			currentTab = tab;
			SetToTargetPosition( tab, true );
		}

		#endregion

		//---------------------------------------

		#region translation

		public void UpdateTranslations()
		{	
			this.welveRelLabel.Text = WelveRel.Resources.AppTextResources.TABNAME_HOME;
			this.myMediaLabel.Text = WelveRel.Resources.AppTextResources.TABNAME_MYMEDIA;
			this.accountLabel.Text = WelveRel.Resources.AppTextResources.TABNAME_ACCOUNT;
			this.extrasLabel.Text = WelveRel.Resources.AppTextResources.TABNAME_EXTRAS;
			this.ticketLabel.Text = WelveRel.Resources.AppTextResources.TABNAME_TICKET;
		}

		#endregion

		//---------------------------------------

		#region arrow sliding

		void SetToTargetPosition( TabId index, bool animated = true )
		{
			// The bar minus a 20-unit margin on each side is split into five slots, and the
			// highlight is centred in one. With Width 440 and Account (2): 2.5 * 400 / 5 + 20 =
			// 220, minus half the highlight width.
			double newX = ( ((int)index) + 0.5f) * ( this.Width - 40 ) / 5 + 20 - this.TabbarHighlight.Width / 2;

			if ( animated )
			{
				this.TabbarHighlight.TranslateTo( newX, 0, 250, Easing.CubicOut );
			}
			else
			{
				this.TabbarHighlight.TranslationX = newX;
			}
		}
		#endregion

		//---------------------------------------

		#region interaction configuration

		void AddTapRecognizer( View view, TabId id )
		{
			var recognizer = new TapGestureRecognizer(); 
			recognizer.Tapped += (sender, e) => 
			{
				// TabPressed is initialised to an empty handler, so it can be raised here with no
				// subscribers.
				TabPressed( sender, id ); 
				SetToTargetPosition(id);
			};
			view.GestureRecognizers.Add( recognizer );
		}

		#endregion
 
	}
}
