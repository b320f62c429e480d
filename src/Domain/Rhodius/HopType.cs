/*
 * A named, described category that a hop refers to by Ref.
 */
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Rhodius.Domain;

public class HopType : Entity
{
    public string? Name { get; set; }

    public string? Description { get; set; }
}
