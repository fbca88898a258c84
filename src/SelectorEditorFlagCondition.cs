/*
 * Adds no filter of its own, so running its research leaves the search results as found.
 */
using UnityEngine;

public class SelectorEditorFlagCondition : SelectorCondition  {

}
