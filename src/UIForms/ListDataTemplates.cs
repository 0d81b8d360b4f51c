/*
 * Builds the Xamarin.Forms DataTemplates that list views use for navigation, tickets, best-of
 * videos, clips and feed videos. Every template except navigation passes a factory lambda, so each
 * list cell gets its own AbsoluteLayout and controls, with text bound by property name to the
 * row's item. Labels are placed proportionally: a bound of (0.1, 0.6) with AutoSize puts a label
 * at 10% across and 60% down the cell, and the label sizes itself to its text.
 */
using Xamarin.Forms;
using WelveRel.UIForms.Views;

namespace WelveRel.UIForms
{
	public static class ListDataTemplates
    {
        public static DataTemplate GetNavigationItemTemplate()
        {
			// Cells are built by instantiating NavigationCell, so that class's own constructor
			// sets up the content.
			return new DataTemplate (typeof(NavigationCell));
        }

        /// <summary>
        /// The title binding uses whatever property name the caller supplies, so one template
        /// serves any item type that has a suitable string property.
        /// </summary>
        public static DataTemplate GetTicketListItemTemplate( string ticketIdStringPropertyName, string scanDatePropertyName = "" )
		{
			return new DataTemplate ( () => {

                AbsoluteLayout layout = new AbsoluteLayout {VerticalOptions = LayoutOptions.FillAndExpand};

                Label title = new Label();
                title.SetBinding( Label.TextProperty, ticketIdStringPropertyName);
				title.FontSize = 20;
                title.FontAttributes = FontAttributes.Bold;
                // White text, unlike the other templates, which leave the label at its default
                // colour.
                title.TextColor = Color.White;
                AbsoluteLayout.SetLayoutFlags(title, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(title, new Rectangle (0.1f, 0.6f, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				 
				layout.Children.Add (title);
				return new ViewCell { View = layout };
            });
		}

		public static Xamarin.Forms.DataTemplate BestOfVideoListItemTemplate()
		{
			return new Xamarin.Forms.DataTemplate ( () => {
				#pragma warning disable
				Label title = new Label();
				// Binds the lowercase property name title, which must match the item's member name
				// exactly.
				title.SetBinding( Label.TextProperty, "title");
				title.FontSize = 20;
				title.FontAttributes = FontAttributes.Bold;
				AbsoluteLayout.SetLayoutFlags(title, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(title, new Rectangle (0.1f, 0.6f, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

				AbsoluteLayout layout = new AbsoluteLayout {VerticalOptions = LayoutOptions.FillAndExpand};

				layout.Children.Add (title);

				return new ViewCell { View = layout };
			});
			#pragma warning restore
		}


		public static Xamarin.Forms.DataTemplate GetClipsListItemTemplate()
		{
			return new Xamarin.Forms.DataTemplate ( () => {
				#pragma warning disable 
				Label title = new Label();
				title.SetBinding( Label.TextProperty, "Title");
                title.FontSize = 20;
				title.FontAttributes = FontAttributes.Bold;
				AbsoluteLayout.SetLayoutFlags(title, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(title, new Rectangle (0.1f, 0.6f, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));


				// The date sits lower, at 85% of the cell height, beneath the title at 60%.
				Label date = new Label();
				date.SetBinding( Label.TextProperty, "DateString");
				date.FontSize = 14;
				AbsoluteLayout.SetLayoutFlags(date, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(date, new Rectangle (0.1f, 0.85f, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

				AbsoluteLayout layout = new AbsoluteLayout {VerticalOptions = LayoutOptions.FillAndExpand};

				// Aspect.Fill stretches the thumbnail to the cell whatever its ratio; the All
				// flags with (0, 0, 1, 1) make it cover the whole layout.
				Image feedImage = new Image{ Aspect = Aspect.Fill };
				feedImage.SetBinding (Xamarin.Forms.Image.SourceProperty, "Thumbnail");
				AbsoluteLayout.SetLayoutFlags(feedImage, AbsoluteLayoutFlags.All);
				AbsoluteLayout.SetLayoutBounds(feedImage, new Rectangle (0, 0, 1, 1));

				// Added before the labels so it is drawn underneath them and the text stays
				// visible.
				layout.Children.Add (feedImage);

				layout.Children.Add (title);
				layout.Children.Add (date);

				return new ViewCell { View = layout };
			});
			#pragma warning restore
		}

		public static Xamarin.Forms.DataTemplate BrireRoVideoListItemTemplate()
		{
			return new Xamarin.Forms.DataTemplate ( () => {
				#pragma warning disable
				Label title = new Label();
				title.SetBinding( Label.TextProperty, "title");
                title.FontSize = 20;
				title.FontAttributes = FontAttributes.Bold;
				AbsoluteLayout.SetLayoutFlags(title, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(title, new Rectangle (0.1f, 0.6f, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

				AbsoluteLayout layout = new AbsoluteLayout {VerticalOptions = LayoutOptions.FillAndExpand};

				layout.Children.Add (title);

				return new ViewCell { View = layout };
			});
			#pragma warning restore
		}
	}
}
