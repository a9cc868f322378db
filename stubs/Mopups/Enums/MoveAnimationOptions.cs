// Stand-in for Mopups' MoveAnimationOptions: where a popup moves from and to.
namespace Mopups.Enums;

public enum MoveAnimationOptions
{
    Center,
    Left,
    Right,
    Top,
    Bottom,
}
