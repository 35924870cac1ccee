/*
 * Keeps an ordered list of text menu items with one selected entry, moves the selection with Up
 * and Down, and calls Select on the current item when OkayAndJump starts being pressed. A
 * countdown limits how often the selection moves while a key is held, and Render tells each item
 * whether it is the selected one.
 */
using System.Collections.Generic;
using QuickEscaper3.Game.GUI;
using QuickEscaper3.Game.Input;

namespace QuickEscaper3.Game
{
    /// <summary>
    /// 文字によるメニューリストのクラスです。
    /// </summary>
    /// <typeparam name="T">メニューに登録できるTextMenuの新しいインスタンス。</typeparam>
    internal sealed class TextMenuList<T> where T : TextMenu
    {
        // 選択変更の持続時間。
        private const int changeDelay = 11;

        // 選択している位置。
        private int selectIndex;

        // 選択待機時間。
        private int selectWait;

        // 選択している位置。
        public int SelectIndex
        {
            get { return selectIndex; }
            private set
            {
                // 最小位置。
                int min = 0;

                // 最大位置。
                int max = List.Count - 1;

                // 最小 <= 入力値 <= 最大
                value = (value < min) ? max : value;
                // Out-of-range values wrap: with three items, down from index 2 gives 3, which
                // becomes 0, and up from 0 gives -1, which becomes 2. An empty list leaves index
                // 0, which SelectMenu cannot read.
                value = (value > max) ? min : value;
                selectIndex = value;
            }
        }
                
        // 選択しているメニューです。
        public T SelectMenu { get { return List[SelectIndex]; } }
        
        // 選択状態の変更までの待機時間を指定します。
        public int SelectChangeWait
        {
            get { return selectWait; }
            private set { selectWait = (value<0)?0:value; }
        }

        /// <summary>
        /// 選択状態を変更できるかどうかです。
        /// </summary>
        public bool CanSelectChange { get { return (SelectChangeWait == 0); } }

        // メニューのリストです。
        public readonly List<T> List = new List<T>();

        /// <summary>
        /// 指定されたキーの入力を取得して一通りのアップデートをします。
        /// </summary>
        /// <param name="e">キーの入力。</param>
        public void Updata(KeyboardEvent e)
        {
            // Confirmation runs before movement, so a press applies to the item selected before
            // this update's Up or Down change.
            MenuSelectTime(e);
            MenuUpDown(e);
        }

        // メニューの上下移動処理です。
        private void MenuUpDown(KeyboardEvent e)
        {
            // The countdown drops every update; after a move sets it to 11, the eleventh update
            // afterward brings it to 0, so a held key moves the selection once per 11 updates.
            SelectChangeWait--;

            // カウント途中なら選択を変更しない。
            if (CanSelectChange == false) return;

            if (e.IsUseKeyPress(UseKeyButton.Up))
            {
                SelectIndex--;
                SelectChangeWait = changeDelay;
                return;
            }
            
            // Up is checked first, so when both keys count as pressed only Up takes effect.
            if (e.IsUseKeyPress(UseKeyButton.Down))
            {
                SelectIndex++;
                SelectChangeWait = changeDelay;
                return;
            }
        }
        
        // 選択メニューの処理です。
        private void MenuSelectTime(KeyboardEvent e)
        {
            // 選択キーが押されていない場合は処理を飛ばす。
            if (e.GetUseKeyState(UseKeyButton.OkayAndJump) != UseKeyState.StartPress) return;

            TextMenu menu = List[SelectIndex];
            menu.Select();
        }

        /// <summary>
        /// リストの内容を描画します。
        /// </summary>
        /// <param name="dr">メニューリストを描画するための描画管理。</param>
        public void Render(DisplayRenderer dr)
        {
            for (int i = 0; i < List.Count; i++)
            {
                T menu = List[i];
                menu.Render(dr, (SelectIndex == i));
            }
        }
    }
}
