namespace Kros.Generators.Flattening;

/// <summary>
/// Interface of a flat representation of a class.
/// </summary>
/// <typeparam name="TSource">Original class type</typeparam>
public interface IFlat<TSource>
{
	/// <summary>
	/// Creates an instance of the original class from the flat one.
	/// </summary>
	/// <returns>An instance of the original class.</returns>
	TSource ToComplex();
}
