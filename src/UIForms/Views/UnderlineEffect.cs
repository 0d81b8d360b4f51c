/*
 * Routes to the platform effect registered as Example.UnderlineEffect, a name built from
 * EffectNamespace.
 */
using Xamarin.Forms;

namespace WelveRel.UIForms.Views
{
    public class UnderlineEffect : RoutingEffect
    {
        public const string EffectNamespace = "Example";

        public UnderlineEffect() : base(string.Format("{0}.{1}", EffectNamespace, "UnderlineEffect"))
        {

        }
    }
}
