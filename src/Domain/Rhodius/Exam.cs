/*
 * An exam definition: its question list, PassRate, ExamLimit with Sliding30DayWindow, a
 * manual-approval flag, flags for shuffling questions and answers, an optional cap on questions
 * shown, and a rank requirement by Ref.
 */
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class Exam : Entity
{
    public long? Version { get; set; }

    public string? Name { get; set; }

    public float PassRate { get; set; }

    public int? ExamLimit { get; set; }

    public bool Sliding30DayWindow { get; set; }

    public bool RequiresManualApproval { get; set; }

    public int? MaxQuestionsToShow { get; set; }

    public bool RandomiseQuestions { get; set; }

    public bool RandomiseAnswers { get; set; }

    public Ref<Rank>? RankOrderRequirement { get; set; }

    public List<Question> Questions { get; set; } = [];
}
