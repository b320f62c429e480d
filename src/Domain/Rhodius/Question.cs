/*
 * An exam question, either free entry (text area, prefix) or a choice from a list with one correct
 * choice.
 */
namespace FENRADEX.Rhodius.Domain;

public class Question
{
    public string? Text { get; set; }

    public bool FreeEntry { get; set; }

    public bool TextArea { get; set; }

    public string? PrefixFreeEntry { get; set; }

    public List<string> Choices { get; set; } = [];

    public string? CorrectChoice { get; set; }
}
