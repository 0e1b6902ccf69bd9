/*
 * Drives the help page. Init loads the FAQ groups, flattens their questions into one list and
 * appends entries for the Privacy Policy and the Terms of Use. Selecting an entry pushes the
 * matching legal page or shows the answer in an alert. The e-mail command opens a mail to the
 * contact address.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using SolsaNo.DTO;
using SolsaNo.PageModels.Base;
using SolsaNo.Pages.Legal;
using SolsaNo.Services.Interfaces;
using TochiCoreApi.Dtos;
using Xamarin.Forms;

namespace SolsaNo.PageModels
{
    /// <summary>
    /// The FAQs, then the Privacy Policy and Terms of Use, and the e-mail to write to us.
    /// </summary>
    public class ContactUsPageModel : BasePageModel
    {
        readonly IFAQService faqService;
        readonly ICommunicationService communicationService;

        public ContactUsPageModel(IFAQService faqService, ICommunicationService communicationService)
        {
            this.faqService = faqService;
            this.communicationService = communicationService;
        }

        public List<FAQQuestionDto> Questions { get; set; }

        public ICommand SelectCommand => new Command<FAQQuestionDto>(async question =>
        {
            // The two legal entries are told apart by their type, so they need no answer text. Any
            // other question shows its Answer in an alert, with the Question as the title.
            if (question is PrivacyPolicyFAQQuestionDto)
                await CurrentPage.Navigation.PushAsync(new PrivacyPolicyPage());
            else if (question is TermsOfUseFAQQuestionDto)
                await CurrentPage.Navigation.PushAsync(new TermsOfUsePage());
            else
                await UserDialogs.Instance.AlertAsync(question.Answer, question.Question);
        });

        public ICommand EmailCommand => new Command(async () =>
        {
            // When Email returns false, the address is shown in an alert instead.
            if (!communicationService.Email(Constants.ContactUsEmail, null, string.Empty, string.Empty, false))
                await UserDialogs.Instance.AlertAsync($"Write to us at {Constants.ContactUsEmail}.", "Contact Us");
        });

        public override async void Init(object initData)
        {
            base.Init(initData);

            var faqs = await faqService.GetFAQs();
            // Groups whose Questions is null are skipped, and the two legal entries always come
            // last.
            Questions = faqs.Where(x => x.Questions != null).SelectMany(x => x.Questions)
                .Concat(new FAQQuestionDto[] { new PrivacyPolicyFAQQuestionDto(), new TermsOfUseFAQQuestionDto() })
                .ToList();
        }
    }
}
