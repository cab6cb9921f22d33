namespace Calculator
{
	/// <summary>
	/// 디스크 데이터 입출력 인터페이스
	/// </summary>
	public interface ITallenixDiskData
	{
		// 이 키로 만들어진 데이터가 있는지를 판별합니다
		bool IsDataExist(string key);

		// 읽어옵니다. 실패시 null을 반환
		object GetData(string key);

		// 파일을 씁니다
		void SetData(string key, object data);

		// 파일을 지웁니다
		void ClearData(string key);

		// 파일을 모두 지웁니다
		void ClearAll();

		// 당장 저장합니다
		void SaveNow();
	}
}
