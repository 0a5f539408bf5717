/*
 * Level-mode table; ModelLevelManager reads levels by id minus one.
 */
using System.Collections.Generic;

public class ModelLevelConfig
{
    public int maxPhysical;
    public int recoverSeconds;
    public string[] typeNames;
    public List<ModelLevelShowMessage> levels;
}
