/*
 * The answers to an exam, sent as a list of questions with their answers.
 */
namespace FENRADEX.MainWebsite.Web.Shared;

public class ExamAttemptInput
{
    public List<QuestionAnswer>? Answers { get; set; }
}
