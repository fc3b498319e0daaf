namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// 描画、マウス処理、自動スクロール処理のレイヤに共通する型を表します。
    /// </summary>
    public interface ILayer
    {
    }
}
