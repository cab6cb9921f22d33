namespace Calculator.Mode.Calc.Complx
{
	//================================================================================
	// 複素数⇔実数型

	/// <summary>
	/// 複素数を表すクラス
	/// </summary>
	internal struct NumComplex : INumericData
	{
		/// <summary>
		/// Both parts are held as INumericData, so each part can be stored in whatever numeric form
		/// INumericData supports.
		/// </summary>
		private INumericData m_re;
		private INumericData m_im;

		/// <summary>
		/// 0 + 1i を返す
		/// </summary>
		public static NumComplex OneI { get { return s_oneI; } }


		//--------------------------------------------------
		// コンストラクタ

		/// <summary>
		/// 複素数を生成
		/// </summary>
		/// <param name="real">実数部</param>
		/// <param name="imaginary">虚数部</param>
		/// <returns>複素数</returns>
		public static NumComplex CreateComplex(INumericData real, INumericData imaginary)
		{
			NumComplex complex;
			// If the imaginary part is a math error, the real part is also forced to MathError.
			// This way, code that only reads the real part still sees the error.
			if (SSMath.IsMathError(imaginary.DecimalData))
			{ complex.m_re = NumDecimal.MathError; }
			else { complex.m_re = real; }
			complex.m_im = imaginary;
			return complex;
		}

		/// <summary>
		/// 実数から複素数を生成
		/// </summary>
		/// <param name="real">実数部</param>
		/// <returns>複素数</returns>
		public static NumComplex CreateComplex(INumericData real)
		{
			NumComplex complex;
			// The imaginary part is always exactly zero here, and no error check is done.
			complex.m_re = real;
			complex.m_im = NumDecimal.Zero;
			return complex;
		}


		//--------------------------------------------------
		// 数値データ

		/// <summary>
		/// 実数部
		/// </summary>
		public NumericData Data { get { return m_re.Data; } }

		/// <summary>
		/// 実数部
		/// </summary>
		public E_NUMERIC_FORM Form { get { return m_re.Form; } }

		/// <summary>
		/// 実数部
		/// </summary>
		public double DecimalData { get { return m_re.DecimalData; } }

		/// <summary>
		/// 実数部
		/// </summary>
		public object FormData { get { return m_re.FormData; } }


		//--------------------------------------------------
		// 実数四則演算

		/// <summary>
		/// 複素数の実数部を返す
		/// </summary>
		public INumericData Real
		{
			get { return m_re; }
		}

		/// <summary>
		/// 複素数の虚数部を返す
		/// </summary>
		public INumericData Imaginary
		{
			get { return m_im; }
		}

		/// <summary>
		/// 乗算を行う関数
		/// </summary>
		/// <param name="value">右辺値</param>
		/// <returns>乗算の結果</returns>
		public INumericData Multiply(INumericData value)
		{
			return m_re.Multiply(value);
		}

		/// <summary>
		/// 除算を行う関数
		/// </summary>
		/// <param name="value">右辺値</param>
		/// <returns>結果</returns>
		public INumericData Divide(INumericData value)
		{
			return m_re.Divide(value);
		}

		/// <summary>
		/// 加算を行う関数
		/// </summary>
		/// <param name="value">右辺値</param>
		/// <returns>結果</returns>
		public INumericData Add(INumericData value)
		{
			return m_re.Add(value);
		}

		/// <summary>
		/// 減算を行う関数
		/// </summary>
		/// <param name="value">右辺値</param>
		/// <returns>結果</returns>
		public INumericData Subtract(INumericData value)
		{
			return m_re.Subtract(value);
		}

		/// <summary>
		/// マイナス符号を付ける
		/// </summary>
		/// <returns>結果</returns>
		public INumericData Minus()
		{
			return m_re.Minus();
		}


		//ここから下、リテラル値

		//0 + 1i
		private static NumComplex s_oneI = NumComplex.CreateComplex(NumDecimal.Zero, NumDecimal.One);
	}
}
