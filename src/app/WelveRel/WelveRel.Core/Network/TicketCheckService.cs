using WelveRel.BusinessLogic;
using WelveRel.Logging;
using Newtonsoft.Json;

namespace WelveRel.Network
{
}
