namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// トランザクション処理を管理するためのメソッドを提供します。
    /// </summary>
    public interface ITransactional
    {
        /// <summary>
        /// 変更フラグを取得します。
        /// </summary>
        bool Modified { get; }

        /// <summary>
        /// トランザクション処理の保留中の変更を画面に反映します。
        /// </summary>
        void Update();

        /// <summary>
        /// トランザクション処理の保留中の変更を適用します。
        /// </summary>
        void Commit();
    }
}
