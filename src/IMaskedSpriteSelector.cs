using System;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// 複数のスプライトの選択状態を保持するクラスの機能を提供します。
    /// </summary>
    public interface IMaskedSpriteSelector
    {
        /// <summary>
        /// 現在選択状態にあるスプライトの数を取得します。
        /// </summary>
        /// <remarks>
        /// 選択中のスプライトがない場合は 0。
        /// </remarks>
        int Count { get; }

        /// <summary>
        /// 最後に選ばれたスプライトへの参照を取得します。
        /// </summary>
        /// <remarks>
        /// 選択中のスプライトがない場合は null。
        /// </remarks>
        IMaskedSprite PrimarySelection { get; }

        /// <summary>
        /// 現在選択状態にあるスプライトを取得します。
        /// </summary>
        /// <remarks>
        /// 選択中のスプライトがない場合は null。
        /// </remarks>
        IMaskedSprite[] Selections { get; }

        /// <summary>
        /// Replaces the current selection with one sprite.
        /// </summary>
        void Select(IMaskedSprite target);
        void Select(IMaskedSprite[] targets);
        /// <summary>
        /// Tells whether the sprite is part of the current selection.
        /// </summary>
        bool IsSelected(IMaskedSprite target);

        /// <summary>
        /// Raised after the set of selected sprites changes.
        /// </summary>
        event EventHandler SelectionChanged;
    }
}
