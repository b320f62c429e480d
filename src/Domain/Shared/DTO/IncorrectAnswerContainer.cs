/*
 * A question paired with the answer given to it.
 */
using FENRADEX.Rhodius.Domain;

namespace FENRADEX.MainWebsite.Web.Shared.DTO;

public class IncorrectAnswerContainer
{
    public Question? Question { get; set; }

    public string? AnswerGiven { get; set; }
}
