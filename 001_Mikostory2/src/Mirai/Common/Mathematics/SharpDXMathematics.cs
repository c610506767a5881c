// Mirai.Common.Mathematics は SharpDX.Mathematics を改名したもので、残っているのは列挙型などの
// 一部だけ。行列・ベクトルの型は同じ API を持つ SharpDX.Mathematics の型をそのまま使う。
global using Matrix = SharpDX.Matrix;
global using Matrix3x2 = SharpDX.Matrix3x2;
global using Vector2 = SharpDX.Vector2;
global using Vector3 = SharpDX.Vector3;
global using Quaternion = SharpDX.Quaternion;
