using MyLib; //MyMethodを扱うあたり

public class Stg_4_0 : StageBase
{
} // enpclass
