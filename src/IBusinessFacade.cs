/*
 * Contract for the facade, declaring setup, upload cancellation and the password-reset request;
 * BusinessFacade implements it and adds many more public methods.
 */
using System;
using System.Threading.Tasks;
using WelveRel.BusinessData;
using WelveRel.BusinessLogic.Security;
using WelveRel.BusinessLogic;
using WelveRel.BusinessLogic.UploadQueue;
using WelveRel.Network;
using Xamarin.Forms;
using System.Resources;
using WelveRel.Resources;

namespace WelveRel {
    public interface IBusinessFacade {

        void Initialize(IKeyService keyService, bool ignorePersistency = false);

        void CancelUpload();

        Task<bool> RequestPasswordForgotten(String email);
    }
}
