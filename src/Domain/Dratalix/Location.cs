/*
 * Stored location entity; it adds nothing to what Entity provides.
 */
using GoLive.Saturn.Data.Entities;

namespace FENRADEX.Dratalix.Domain;

public class Location : Entity
{
}
