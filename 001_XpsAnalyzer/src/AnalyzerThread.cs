/*
 * Runs one analysis job: BeginAnalyzer loads a JobTextInfo for xpsPath through
 * Common.readTextInfo. It runs the keyword search only when that result is marked as XPS, then
 * copies the three result flags into public fields and sets isFinished.
 */
using System;
using System.Windows.Xps;
using System.Windows;

/// <summary>
/// 分析任务对象
/// 说明：analyzer，分析
/// </summary>
class AnalyzerThread
{
    public String xpsPath;
    public String txtPath;
    public String keyWord;
    public String FilterKeyWord;
    public Boolean isXps;
    public Boolean isFindkeyWord;
    public Boolean isFindFilterKeyWord;
    public Boolean isFinished; //线程执行完成标志，闲置的线程可回收

    public AnalyzerThread()
    {
        xpsPath = null;
        txtPath = null;
        isFinished = false;
    }

    public void BeginAnalyzer()
    {
        JobTextInfo jobText;
        jobText = Common.readTextInfo(xpsPath);
        if (jobText.isXps)
        {
            jobText.SingleCoppy2File(keyWord, FilterKeyWord);
        }
        isXps = jobText.isXps;
        isFindkeyWord = jobText.isFindkeyWord;
        isFindFilterKeyWord = jobText.isFindFilterKeyWord;
        // Set after the result flags, so a true isFinished means they are filled in.
        isFinished = true;
    }
}
