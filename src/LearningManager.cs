/*
 * Drives learning forever. Each round runs one ParameterTuner pass with learning rate 0.7 and
 * regularization 0.000625. Every 20 rounds it writes out the KP and KKP tables, and it waits two
 * seconds between rounds.
 */
using System.Collections;
using UnityEngine;

public class LearningManager : SingletonMonoBehaviour<LearningManager>
{
    [SerializeField]
    private AIforLearning ai = null;
    private ParameterTuner tuner;
    

    private IEnumerator Start()
    {
        tuner = SingletonMonoBehaviour<ParameterTuner>.Instance;
        tuner.Init(ai);
        int loopCnt = 0;
        while (true)
        {
            yield return StartCoroutine(tuner.StartTuning(0.7f, 0.000625f));
            loopCnt++;
            if(loopCnt % 20 == 0){
                ai.OutputKPValues();
                ai.OutputKKPValues();
                print("loopCnt: " + loopCnt);
            }
            yield return new WaitForSeconds(2f);
        }
    }
}
