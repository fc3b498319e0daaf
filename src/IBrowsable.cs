namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// プロパティウィンドウに表示される、<seealso cref="ITransactional"/> であるオブジェクトを表します。
    /// </summary>
    public interface IBrowsable : ITransactional
    {
    }
}
