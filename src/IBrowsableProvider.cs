namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// <seealso cref="IBrowsable"/> の構築を行う機能を提供します。
    /// </summary>
    public interface IBrowsableProvider
    {
        /// <summary>
        /// 新しく作成した <seealso cref="IBrowsable"/> を返します。
        /// </summary>
        /// <returns>作成した <seealso cref="IBrowsable"/></returns>
        IBrowsable Create();
    }
}
