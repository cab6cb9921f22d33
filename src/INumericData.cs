namespace Calculator
{
	/// <summary>
	/// The arithmetic methods return an INumericData result instead of a void, so callers use the
	/// returned value.
	/// </summary>
	interface INumericData
	{
		// 숫자 자료구조
		NumericData Data { get; }

		// 숫자 표현 형태
		E_NUMERIC_FORM Form { get; }

		// 데시멀 데이터
		double DecimalData { get; }

		// 실제 표현되는 객체 형태
		object FormData { get; }


		// 실수부 얻습니다
		INumericData Real { get; }

		// 허수부 얻습니다
		INumericData Imaginary { get; }

		// 곱한 것의 자료를 반환합니다
		INumericData Multiply(INumericData value);

		// 나눈 것의 자료를 반환합니다
		INumericData Divide(INumericData value);

		// 더한 것의 자료를 반환합니다
		INumericData Add(INumericData value);

		// 뺀 것의 자료를 반환합니다
		INumericData Subtract(INumericData value);

		// 마이너스를 붙입니다
		INumericData Minus();
	}
}
