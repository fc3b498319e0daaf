namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// マウスの操作イベントを処理するためのレイヤーを提供します。
    /// </summary>
    public interface IMouseProcessableLayer : ILayer
    {
        /// <summary>
        /// マウスの操作イベントを処理します。
        /// </summary>
        /// <param name="message">マウスの操作イベントを表すメッセージです。</param>
        /// <returns>レイヤーの表示を更新する必要がある場合は true。</returns>
        bool Process(MouseTrackingMessage message);
    }
}
