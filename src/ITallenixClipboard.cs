using System.Threading.Tasks;

namespace Calculator
{
	/// <summary>
	/// 클립보드 입출력 인터페이스
	/// </summary>
	public interface ITallenixClipboard
	{
		// 텍스트를 담고 있는지 여부를 얻습니다
		bool HasText { get; }

		// 텍스트를 받아옵니다
		Task<string> GetTextAsync();

		// 텍스트를 설정합니다
		Task SetTextAsync(string value);
	}
}
