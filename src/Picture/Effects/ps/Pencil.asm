; Pencil: a grey sketch, dark lines on white. The edge strength is the sum of the absolute
; luminance differences between the left/right and the upper/lower neighbours;
; the grey is 1 - 4 * edge strength, clamped, premultiplied by the alpha.
ps_2_0
def c0, 0.002, 0, 0, 0      ; horizontal step to a neighbour
def c1, 0, 0.002, 0, 0      ; vertical step to a neighbour
def c2, 0.299, 0.587, 0.114, 0
def c3, 4, 1, 0, 0          ; line strength, white
dcl t0.xy
dcl_2d s0
texld r0, t0, s0            ; r0 = colour under the pixel (for its alpha)
add r1.xy, t0, c0           ; right neighbour
add r2.xy, t0, -c0          ; left neighbour
add r3.xy, t0, c1           ; lower neighbour
add r4.xy, t0, -c1          ; upper neighbour
texld r1, r1, s0
texld r2, r2, s0
texld r3, r3, s0
texld r4, r4, s0
sub r5, r1, r2              ; horizontal difference
sub r6, r3, r4              ; vertical difference
dp3 r5.x, r5, c2            ; r5.x = its luminance
dp3 r5.y, r6, c2            ; r5.y = its luminance
abs r5.xy, r5
add r5.x, r5.x, r5.y        ; r5.x = edge strength
mad_sat r7, r5.x, -c3.x, c3.y ; r7 = 1 - 4 * edge strength, in every component
mul r7, r7, r0.w            ; premultiply by the alpha
mov r7.w, r0.w              ; keep the alpha
mov oC0, r7
