/*
 * Four layout load outcomes; CreatedDefault is 0, so it is the default value.
 */
namespace Shared.UiLayout;

public enum UiLayoutLoadStatus
{
    CreatedDefault,
    Loaded,
    MigratedLegacy,
    Rejected,
}
