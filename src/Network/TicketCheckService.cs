using WelveRel.BusinessLogic;
using Newtonsoft.Json;

namespace WelveRel.Network
{
}
