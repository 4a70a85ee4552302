/// <summary>
/// The project's own namespace. save_load.cs imports it, but nothing from it is referenced, so
/// it holds nothing.
/// </summary>
namespace Assets.Skripty
{
}
