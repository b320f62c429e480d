/*
 * A named award worth a fixed whole number of points.
 */
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class Award : Entity
{
    public string? Name { get; set; }

    public string? Description { get; set; }

    public int Points { get; set; }
}
