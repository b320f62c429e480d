using FENRADEX.Rhodius.Domain.Discord;
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class ExamAttempt : Entity
{
    public Ref<DiscordUser>? User { get; set; }

    public Ref<Exam>? Exam { get; set; }

    public DateTime TakenOn { get; set; }

    /// <summary>Question text to the answer given.</summary>
    public Dictionary<string, string>? Answers { get; set; }

    /// <summary>Question text to the correct answer, for the questions answered wrongly.</summary>
    public Dictionary<string, string>? IncorrectAnswers { get; set; }

    public Ref<DiscordUser>? Reviewer { get; set; }

    public bool? Decision { get; set; }

    public bool? ShowDecision { get; set; }

    public string? DecisionExplanation { get; set; }

    public DateTime? DecidedOn { get; set; }
}
