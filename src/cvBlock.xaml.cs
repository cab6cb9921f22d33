/*
 * Draws one display block by showing or hiding 30 images that all sit in the same cell of one
 * grid, each loaded from an embedded PNG. InitializeComponent builds the images and the grid, and
 * the constructor then hands that grid to the shared CalculatePadManager. ShowItem remembers the
 * item it draws so that BlinkToNormal can redraw it after BlinkToCursor has drawn a cursor in its
 * place. HideDisplay blanks the block and also clears the remembered item.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Calculator {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class cvBlock : ContentView {
		#region ***** メンバ変数

		private CalculatePadManager _calculatePadManager	= null;	// 電卓パネルマネージャ

		private Xamarin.Forms.ToolbarItem _file_tbi			= new Xamarin.Forms.ToolbarItem();
		private Xamarin.Forms.ToolbarItem _expression_tbi	= new Xamarin.Forms.ToolbarItem();
		private Xamarin.Forms.ToolbarItem _legend_tbi		= new Xamarin.Forms.ToolbarItem();
		private Xamarin.Forms.ToolbarItem _about_tbi		= new Xamarin.Forms.ToolbarItem();

		private Grid grid_wk;
		private Image[] m_arrImg;
		/// <summary>
		/// Item that BlinkToNormal restores; it is set only by ShowItem and HideDisplay, and the
		/// cursor methods leave it alone.
		/// </summary>
		private E_BLOCK_ITEM m_item = E_BLOCK_ITEM.EMPTY;

		private Image disp_g1_block00;
		private Image disp_g1_block01;
		private Image disp_g1_block02;
		private Image disp_g1_block03;
		private Image disp_g1_block04;
		private Image disp_g1_block05;
		private Image disp_g1_block06;
		private Image disp_g1_block07;
		private Image disp_g1_block08;
		private Image disp_g1_block09;
		private Image disp_g1_block10;
		private Image disp_g1_block11;
		private Image disp_g1_block12;
		private Image disp_g1_block13;
		private Image disp_g1_block14;
		private Image disp_g1_block15;
		private Image disp_g1_block16;
		private Image disp_g1_block17;
		private Image disp_g1_block18;
		private Image disp_g1_block19;
		private Image disp_g1_block20;
		private Image disp_g1_block21;
		private Image disp_g1_block22;
		private Image disp_g1_block23;
		private Image disp_g1_block24;
		private Image disp_g1_block25;
		private Image disp_g1_block26;
		private Image disp_g1_block27;
		private Image disp_g1_block28;
		private Image disp_g1_block29;

		#endregion

		#region ***** プロパティ

		#endregion

		#region ***** コンストラクター

		/// <summary>
		/// コンストラクター
		/// </summary>
		public cvBlock() {
			// Must run before ManagerInit, because grid_wk is assigned here and would otherwise
			// still be null when it is passed on.
			InitializeComponent();

			#region パネルマネージャの作成

			CalculatePadManager.Instance().ManagerInit(
						paddisp:		grid_wk


							);

			_calculatePadManager = CalculatePadManager.Instance();

			#endregion
		}

		#endregion

		#region ***** レイアウト

		/// <summary>
		/// 表示ブロックの作成
		/// </summary>
		private void InitializeComponent() {
			Grid gridBase = new Grid();

			INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
			NameScope.SetNameScope(this, nameScope);

			disp_g1_block00 = AddBlockImage(gridBase, nameScope, "disp_g1_block00");
			disp_g1_block01 = AddBlockImage(gridBase, nameScope, "disp_g1_block01");
			disp_g1_block02 = AddBlockImage(gridBase, nameScope, "disp_g1_block02");
			disp_g1_block03 = AddBlockImage(gridBase, nameScope, "disp_g1_block03");
			disp_g1_block04 = AddBlockImage(gridBase, nameScope, "disp_g1_block04");
			disp_g1_block05 = AddBlockImage(gridBase, nameScope, "disp_g1_block05");
			disp_g1_block06 = AddBlockImage(gridBase, nameScope, "disp_g1_block06");
			disp_g1_block07 = AddBlockImage(gridBase, nameScope, "disp_g1_block07");
			disp_g1_block08 = AddBlockImage(gridBase, nameScope, "disp_g1_block08");
			disp_g1_block09 = AddBlockImage(gridBase, nameScope, "disp_g1_block09");
			disp_g1_block10 = AddBlockImage(gridBase, nameScope, "disp_g1_block10");
			disp_g1_block11 = AddBlockImage(gridBase, nameScope, "disp_g1_block11");
			disp_g1_block12 = AddBlockImage(gridBase, nameScope, "disp_g1_block12");
			disp_g1_block13 = AddBlockImage(gridBase, nameScope, "disp_g1_block13");
			disp_g1_block14 = AddBlockImage(gridBase, nameScope, "disp_g1_block14");
			disp_g1_block15 = AddBlockImage(gridBase, nameScope, "disp_g1_block15");
			disp_g1_block16 = AddBlockImage(gridBase, nameScope, "disp_g1_block16");
			disp_g1_block17 = AddBlockImage(gridBase, nameScope, "disp_g1_block17");
			disp_g1_block18 = AddBlockImage(gridBase, nameScope, "disp_g1_block18");
			disp_g1_block19 = AddBlockImage(gridBase, nameScope, "disp_g1_block19");
			disp_g1_block20 = AddBlockImage(gridBase, nameScope, "disp_g1_block20");
			disp_g1_block21 = AddBlockImage(gridBase, nameScope, "disp_g1_block21");
			disp_g1_block22 = AddBlockImage(gridBase, nameScope, "disp_g1_block22");
			disp_g1_block23 = AddBlockImage(gridBase, nameScope, "disp_g1_block23");
			disp_g1_block24 = AddBlockImage(gridBase, nameScope, "disp_g1_block24");
			disp_g1_block25 = AddBlockImage(gridBase, nameScope, "disp_g1_block25");
			disp_g1_block26 = AddBlockImage(gridBase, nameScope, "disp_g1_block26");
			disp_g1_block27 = AddBlockImage(gridBase, nameScope, "disp_g1_block27");
			disp_g1_block28 = AddBlockImage(gridBase, nameScope, "disp_g1_block28");
			disp_g1_block29 = AddBlockImage(gridBase, nameScope, "disp_g1_block29");

			grid_wk = gridBase;
			// Array order fixes part indices used by DataLoader.ArrBlockData: part = row * 5 + column.
			m_arrImg = new Image[] {
				disp_g1_block00, disp_g1_block01, disp_g1_block02, disp_g1_block03, disp_g1_block04,
				disp_g1_block05, disp_g1_block06, disp_g1_block07, disp_g1_block08, disp_g1_block09,
				disp_g1_block10, disp_g1_block11, disp_g1_block12, disp_g1_block13, disp_g1_block14,
				disp_g1_block15, disp_g1_block16, disp_g1_block17, disp_g1_block18, disp_g1_block19,
				disp_g1_block20, disp_g1_block21, disp_g1_block22, disp_g1_block23, disp_g1_block24,
				disp_g1_block25, disp_g1_block26, disp_g1_block27, disp_g1_block28, disp_g1_block29 };

			Content = gridBase;
		}

		/// <summary>
		/// ブロック画像の作成と登録
		/// </summary>
		private static Image AddBlockImage(Grid grid, INameScope nameScope, string name) {
			Image image = new Image();

			nameScope.RegisterName(name, image);
			// A new Image normally has no StyleId, so it takes the name it was registered under.
			if (image.StyleId == null) {
				image.StyleId = name;
			}

			image.Style = (Style)Application.Current.Resources["imgStyle1"];

			ImageResourceExtension imageResource = new ImageResourceExtension();
			// The file name comes from the control name, so disp_g1_block07 loads
			// Calculator.Resources.bin.disp.disp_g1_block07.png, and each name needs a matching
			// embedded image.
			imageResource.Source = "Calculator.Resources.bin.disp." + name + ".png";
			image.Source = (ImageSource)((IMarkupExtension)imageResource).ProvideValue(null);

			grid.Children.Add(image);
			return image;
		}

		#endregion

		#region ***** 表示

		/// <summary>
		/// Shows the item and remembers it, so BlinkToNormal can bring it back.
		/// </summary>
		public void ShowItem(E_BLOCK_ITEM item) {
			m_item = item;
			ShowParts(item);
		}

		public void HideDisplay() {
			m_item = E_BLOCK_ITEM.EMPTY;
			HideParts();
		}

		public void BlinkToCursor(bool isCursorIns) {
			// Draws the cursor shape on its own, so the item saved in m_item survives the blink.
			ShowParts(isCursorIns ? E_BLOCK_ITEM.CUR_INS : E_BLOCK_ITEM.CUR_DEFAULT);
		}

		public void BlinkToNormal() {
			ShowParts(m_item);
		}

		private void ShowParts(E_BLOCK_ITEM item) {
			// Hides every part first so no part of the previous item stays visible; each index in
			// the looked-up array must be within 0 to 29.
			HideParts();
			var arr = DataLoader.ArrBlockData[(int)item];
			for (int i = 0; i < arr.Length; i++) {
				DispHelper.ShowDisplay(m_arrImg[arr[i]]);
			}
		}

		private void HideParts() {
			for (int i = 0; i < m_arrImg.Length; i++) {
				DispHelper.HideDisplay(m_arrImg[i]);
			}
		}

		#endregion
	}
}
