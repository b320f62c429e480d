using Havit.Blazor.Components.Web.Bootstrap;

namespace FENRADEX.MainWebsite.Web.Client.Pages.Admin.Exam;

/// <summary>
/// Asks how many questions to generate; OK hands the count back to the caller.
/// </summary>
public partial class GenerateQuestions : HxDialogBase<int>
{
    public int count { get; set; }
}
