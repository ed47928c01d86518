// A plain stand-in of DOTween's namespace (DG.Tweening), which one script imports and none calls:
// not DOTween's code.
namespace DG.Tweening
{
	static class DOTween
	{
	}
}
