// Stand-in for the DOTween library: only its namespace, which ResultUIController names.
namespace DG.Tweening
{
}
