using System;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// <seealso cref="IBrowsableProvider"/> の配列に対して <seealso cref="ITransactional"/> である <seealso cref="IBrowsable"/> の配列の操作を提供します。
    /// </summary>
    public interface IBrowsableProviderHost
    {
        /// <summary>
        /// 指定した <seealso cref="IBrowsableProvider"/> の配列に対して <seealso cref="ITransactional"/> である <seealso cref="IBrowsable"/> の配列を返します。
        /// </summary>
        /// <param name="targets">トランザクション処理を作成する対象とする <seealso cref="IBrowsableProvider"/> の配列を指定。</param>
        /// <returns>指定した <seealso cref="IBrowsableProvider"/> から作成した <seealso cref="ITransactional"/> である <seealso cref="IBrowsable"/> の配列。</returns>
        IBrowsable[] CreateTransactional(IBrowsableProvider[] targets);

        /// <summary>
        /// <seealso cref="ITransactional.Update"/> メソッドを呼び出して指定した <seealso cref="ITransactional"/> である <seealso cref="IBrowsable"/> の配列の保留中の変更を画面に反映します。
        /// </summary>
        /// <param name="targets">トランザクション処理の保留中の変更を反映する対象とする <seealso cref="ITransactional"/> である <seealso cref="IBrowsable"/> の配列を指定。</param>
        void Update(IBrowsable[] targets);

        /// <summary>
        /// <seealso cref="ITransactional.Commit"/> メソッドを呼び出して指定した <seealso cref="ITransactional"/> である <seealso cref="IBrowsable"/> の配列の保留中の変更を適用します。
        /// </summary>
        /// <param name="targets">トランザクション処理の保留中の変更を適用する対象とする <seealso cref="ITransactional"/> である <seealso cref="IBrowsable"/> の配列を指定。</param>
        void Commit(IBrowsable[] targets);
        /// <summary>
        /// 変更を通知するために発生するイベントです。
        /// </summary>
        event EventHandler Changed;
    }
}
