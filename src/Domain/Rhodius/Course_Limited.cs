/*
 * A course cut down to id, name and description.
 */
namespace FENRADEX.Rhodius.Domain;

public class Course_Limited
{
    public string? Id { get; set; }

    public string? Name { get; set; }

    public string? Description { get; set; }
}
