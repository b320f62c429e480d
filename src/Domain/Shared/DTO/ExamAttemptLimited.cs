/*
 * An exam attempt in short form: the exam name, the decision, the time taken, the score, the
 * attempts left and the wrong answers.
 */
namespace FENRADEX.MainWebsite.Web.Shared.DTO;

public class ExamAttemptLimited
{
    public string? Id { get; set; }

    public string? ExamItemName { get; set; }

    public bool? Decision { get; set; }

    public DateTime TakenOn { get; set; }

    /// <summary>0 to 1.</summary>
    public float? CorrectPercentage { get; set; }

    public int? AttemptsLeft { get; set; }

    /// <summary>
    /// Each entry carries the full Question, CorrectChoice included, next to the answer that was
    /// given.
    /// </summary>
    public List<IncorrectAnswerContainer>? IncorrectAnswers { get; set; }
}
