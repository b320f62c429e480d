namespace FENRADEX.MainWebsite.Web.Shared;

/// <summary>A question as shown to the candidate, with the answer they give.</summary>
public class QuestionAnswer
{
    public string? Text { get; set; }

    public bool FreeEntry { get; set; }

    public bool TextArea { get; set; }

    public string? PrefixFreeEntry { get; set; }

    public List<string>? Choices { get; set; }

    public string? Answer { get; set; }
}
