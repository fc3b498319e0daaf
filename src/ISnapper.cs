using System;
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// スナップ処理を提供します。
    /// </summary>
    public interface ISnapper
    {
        /// <summary>
        /// グリッドの描画可否の状態を表す値を取得または設定します。
        /// </summary>
        bool DrawGrid { get; set; }

        /// <summary>
        /// グリッドの大きさを表す <seealso cref="Size"/> を取得または設定します。
        /// </summary>
        Size GridSize { get; set; }

        /// <summary>
        /// ドラッグ・アンド・ドロップ操作をしているオブジェクトがグリッドにスナップするか決定する値を取得または設定します。
        /// </summary>
        bool SnapToGrid { get; set; }

        /// <summary>
        /// Returns the point where the target would snap under the current grid settings.
        /// </summary>
        Point GetSnapPoint(ISnap target);

        /// <summary>
        /// 指定した <seealso cref="ISnap"/> を元にスナップ処理を実行します。
        /// </summary>
        /// <param name="targets">整列の基準とするオブジェクトを指定</param>
        void Snap(ISnap[] targets);

        /// <summary>
        /// 指定した <seealso cref="ISnap"/> を元にスナップ処理を実行します。
        /// </summary>
        /// <param name="targets">整列の基準とするオブジェクトを指定</param>
        void SnapToNextTop(ISnap[] targets);

        /// <summary>
        /// 指定した <seealso cref="ISnap"/> を元にスナップ処理を実行します。
        /// </summary>
        /// <param name="targets">整列の基準とするオブジェクトを指定</param>
        void SnapToNextBottom(ISnap[] targets);

        /// <summary>
        /// 指定した <seealso cref="ISnap"/> を元にスナップ処理を実行します。
        /// </summary>
        /// <param name="targets">整列の基準とするオブジェクトを指定</param>
        void SnapToNextLeft(ISnap[] targets);

        /// <summary>
        /// 指定した <seealso cref="ISnap"/> を元にスナップ処理を実行します。
        /// </summary>
        /// <param name="targets">整列の基準とするオブジェクトを指定</param>
        void SnapToNextRight(ISnap[] targets);
        /// <summary>
        /// プロパティの値の変更を通知するために発生するイベントです。
        /// </summary>
        event EventHandler Changed;
    }
}
