using Xamarin.Forms;
using WelveRel.UIForms.Views;

namespace WelveRel.UIForms
{
	public static class ListDataTemplates
    {
        public static DataTemplate GetNavigationItemTemplate()
        {
			return new DataTemplate (typeof(NavigationCell));
        }

        public static DataTemplate GetTicketListItemTemplate( string ticketIdStringPropertyName, string scanDatePropertyName = "" )
		{
			return new DataTemplate ( () => {

                AbsoluteLayout base1 = new AbsoluteLayout {VerticalOptions = LayoutOptions.FillAndExpand};

                Label title = new Label();
                title.SetBinding( Label.TextProperty, ticketIdStringPropertyName);
				title.FontSize = 20;
                title.FontAttributes = FontAttributes.Bold;
                title.TextColor = Color.White;
                AbsoluteLayout.SetLayoutFlags(title, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(title, new Rectangle (0.1f, 0.6f, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
				 
				base1.Children.Add (title);
				return new ViewCell { View = base1 };
            });
		}

		public static Xamarin.Forms.DataTemplate BestOfVideoListItemTemplate()
		{
			return new Xamarin.Forms.DataTemplate ( () => {
				#pragma warning disable
				Label titel = new Label();
				titel.SetBinding( Label.TextProperty, "title");
				titel.FontSize = 20;
				titel.FontAttributes = FontAttributes.Bold;
				AbsoluteLayout.SetLayoutFlags(titel, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(titel, new Rectangle (0.1f, 0.6f, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

				AbsoluteLayout base1 = new AbsoluteLayout {VerticalOptions = LayoutOptions.FillAndExpand};

				base1.Children.Add (titel);

				return new ViewCell { View = base1 };
			});
			#pragma warning restore
		}


		public static Xamarin.Forms.DataTemplate GetClipsListItemTemplate()
		{
			return new Xamarin.Forms.DataTemplate ( () => {
				#pragma warning disable 
				Label titel = new Label();
				titel.SetBinding( Label.TextProperty, "Title");
                titel.FontSize = 20;
				titel.FontAttributes = FontAttributes.Bold;
				AbsoluteLayout.SetLayoutFlags(titel, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(titel, new Rectangle (0.1f, 0.6f, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));


				Label tags = new Label();
				tags.SetBinding( Label.TextProperty, "DateString");
				tags.FontSize = 14;
				AbsoluteLayout.SetLayoutFlags(tags, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(tags, new Rectangle (0.1f, 0.85f, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

				AbsoluteLayout base1 = new AbsoluteLayout {VerticalOptions = LayoutOptions.FillAndExpand};

				Image feedImage = new Image{ Aspect = Aspect.Fill };
				feedImage.SetBinding (Xamarin.Forms.Image.SourceProperty, "Thumbnail");
				AbsoluteLayout.SetLayoutFlags(feedImage, AbsoluteLayoutFlags.All);
				AbsoluteLayout.SetLayoutBounds(feedImage, new Rectangle (0, 0, 1, 1));

				base1.Children.Add (feedImage);

				base1.Children.Add (titel);
				base1.Children.Add (tags);

				return new ViewCell { View = base1 };
			});
			#pragma warning restore
		}

		public static Xamarin.Forms.DataTemplate BrireRoVideoListItemTemplate()
		{
			return new Xamarin.Forms.DataTemplate ( () => {
				#pragma warning disable
				Label titel = new Label();
				titel.SetBinding( Label.TextProperty, "title");
                titel.FontSize = 20;
				titel.FontAttributes = FontAttributes.Bold;
				AbsoluteLayout.SetLayoutFlags(titel, AbsoluteLayoutFlags.PositionProportional);
				AbsoluteLayout.SetLayoutBounds(titel, new Rectangle (0.1f, 0.6f, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

				AbsoluteLayout base1 = new AbsoluteLayout {VerticalOptions = LayoutOptions.FillAndExpand};

				base1.Children.Add (titel);

				return new ViewCell { View = base1 };
			});
			#pragma warning restore
		}
	}
}
